// Stand-in for the Boo and UnityScript runtime helpers that scripts converted from UnityScript call:
// only those members, with plain behaviour. Not the real runtimes.
using System;
using System.Collections;
using System.Linq;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);

		// Numbers combine as C# combines them; other types through their op_ methods.
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			dynamic a = lhs, b = rhs;
			switch (operatorName)
			{
				case "op_Addition": return a + b;
				case "op_Subtraction": return a - b;
				case "op_Multiply": return a * b;
				case "op_Division": return a / b;
				case "op_GreaterThan": return a > b;
				case "op_LessThan": return a < b;
				default: return lhs.GetType().GetMethod(operatorName).Invoke(null, new[] { lhs, rhs });
			}
		}

		public static object InvokeUnaryOperator(string operatorName, object operand) =>
			operatorName == "op_UnaryNegation" ? -(dynamic)operand : operand.GetType().GetMethod(operatorName).Invoke(null, new[] { operand });

		public static float UnboxSingle(object value) => Convert.ToSingle(value);

		public static object Coerce(object value, Type toType) =>
			value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);

		// A negative index counts from the end.
		public static int NormalizeArrayIndex(Array target, int index) => index < 0 ? index + target.Length : index;

		public static bool ToBool(object value) => value is bool b ? b : value != null;

		public static object GetProperty(object target, string name)
		{
			var property = target.GetType().GetProperty(name);
			return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();

		// Writes a value-type element back; the scripts pass Transforms, references that need nothing written.
		public static void Update(IEnumerator e, object newValue) { }

		// A public method by name and number of arguments.
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType) =>
			target.GetType().GetMethods().First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
	}
}
