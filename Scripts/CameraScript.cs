/*
 * Keeps the camera at a fixed height of 120 and, in LateUpdate, makes it follow the target's x
 * while staying 128 units behind it on z. Each Update also rebuilds an orthographic projection
 * from the camera's pixel size and assigns it to the camera. CalcOrtho takes boxed values and
 * resolves every subtraction, division and negation at runtime, so int and float arguments can be
 * mixed. CalculateObliqueMatrixOrtho rewrites a projection's third row from a clip plane.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CameraScript : MonoBehaviour
{
	public Transform target;
	public void Update()
	{
		// Only y is forced here; x and z are set later in the same frame by LateUpdate.
		int staticY = 120;
		Vector3 newPosition = transform.position;
		newPosition.y = staticY;
		transform.position = newPosition;
		// pixelWidth and pixelHeight are ints, so halving truncates; a 1024x768 view gives left
		// -512, right 512, bottom -384, top 384, making one world unit one pixel.
		Matrix4x4 ortho = CalcOrtho(-camera.pixelWidth / 2, camera.pixelWidth / 2, -camera.pixelHeight / 2, camera.pixelHeight / 2, 0.3f, 1000);
		Debug.Log(camera.projectionMatrix);
		Plane clipPlane = new Plane();
		clipPlane.SetNormalAndPosition(new Vector3(1, 0, 0), Vector3.zero);
		// Reassigned every frame, so a change in screen size takes effect on the next frame.
		camera.projectionMatrix = ortho;
		Debug.Log(ortho);
	}
	public void LateUpdate()
	{
		// This runs in LateUpdate, after Update on other objects, so it reads the target's
		// position for this frame.
		Vector3 positionX = transform.position;
		positionX.x = target.position.x;
		transform.position = positionX;
		Vector3 positionZ = transform.position;
		positionZ.z = target.position.z - 128;
		transform.position = positionZ;
	}
	/// <summary>
	/// Builds an orthographic matrix starting from the identity, so entries not written keep their
	/// identity values (diagonal 1, others 0).
	/// </summary>
	public Matrix4x4 CalcOrtho(System.Object left, System.Object right, System.Object bottom, System.Object top, System.Object zNear, System.Object zFar)
	{
		Matrix4x4 ret = Matrix4x4.identity;
		System.Object width = RuntimeServices.InvokeBinaryOperator(
			"op_Subtraction",
			right,
			left);
		System.Object height = RuntimeServices.InvokeBinaryOperator(
			"op_Subtraction",
			top,
			bottom);
		System.Object dist = RuntimeServices.InvokeBinaryOperator(
			"op_Subtraction",
			zFar,
			zNear);
		// Row 0 maps x from left..right into -1..1: with -512 and 512, width is 1024, [0,0] is
		// 2/1024 and [0,3] is -(512 + -512)/1024 = 0.
		ret[0,0] = RuntimeServices.UnboxSingle(
			RuntimeServices.InvokeBinaryOperator(
				"op_Division",
				2f,
				width));
		ret[0,3] = RuntimeServices.UnboxSingle(
			RuntimeServices.InvokeBinaryOperator(
				"op_Division",
				RuntimeServices.InvokeUnaryOperator(
					"op_UnaryNegation",
					RuntimeServices.InvokeBinaryOperator(
						"op_Addition",
						right,
						left)),
				width));
		ret[1,1] = RuntimeServices.UnboxSingle(
			RuntimeServices.InvokeBinaryOperator(
				"op_Division",
				2f,
				height));
		ret[1,3] = RuntimeServices.UnboxSingle(
			RuntimeServices.InvokeBinaryOperator(
				"op_Division",
				RuntimeServices.InvokeUnaryOperator(
					"op_UnaryNegation",
					RuntimeServices.InvokeBinaryOperator(
						"op_Addition",
						top,
						bottom)),
				height));
		// Depth maps zNear..zFar into -1..1: with 0.3 and 1000, dist is 999.7, [2,2] is about
		// -0.002 and [2,3] is -1000.3/999.7, about -1.0006.
		ret[2,2] = RuntimeServices.UnboxSingle(
			RuntimeServices.InvokeBinaryOperator(
				"op_Division",
				-2f,
				dist));
		ret[2,3] = RuntimeServices.UnboxSingle(
			RuntimeServices.InvokeBinaryOperator(
				"op_Division",
				RuntimeServices.InvokeUnaryOperator(
					"op_UnaryNegation",
					RuntimeServices.InvokeBinaryOperator(
						"op_Addition",
						zFar,
						zNear)),
				dist));
		// Entry [1,2] links clip-space y to view z; it is 0 from the identity before this
		// addition.
		ret[1,2] = RuntimeServices.UnboxSingle(
			RuntimeServices.InvokeBinaryOperator(
				"op_Addition",
				ret[1,2],
				RuntimeServices.InvokeBinaryOperator(
					"op_Multiply",
					RuntimeServices.InvokeBinaryOperator(
						"op_Division",
						1,
						height),
					2.4f)));
		return ret;
	}
	/// <summary>
	/// Matrix4x4 single indexes are column-major, so 2, 6, 10, 14 form row 2 and 3, 7, 11, 15 form
	/// row 3. Row 2 becomes the scaled plane minus row 3, which makes the near clip plane lie on
	/// clipPlane. q is the corner of the clip volume facing the plane, brought back through the
	/// inverse. c is scaled so Dot(c, q) equals 2. This requires Dot(clipPlane, q) to be nonzero.
	/// </summary>
	public Matrix4x4 CalculateObliqueMatrixOrtho(Matrix4x4 projection, Vector4 clipPlane)
	{
		Matrix4x4 matrix = projection;
		Vector4 q = matrix.inverse * new Vector4(
			Mathf.Sign(clipPlane.x),
			Mathf.Sign(clipPlane.y), 1.0f, 1.0f);
		Vector4 c = clipPlane * (2.0F / (Vector4.Dot(clipPlane, q)));
		matrix[2] = c.x - matrix[3];
		matrix[6] = c.y - matrix[7];
		matrix[10] = c.z - matrix[11];
		matrix[14] = c.w - matrix[15];
		return matrix;
	}
}
