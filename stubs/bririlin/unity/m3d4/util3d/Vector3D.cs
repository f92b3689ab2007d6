// Stand-in for the port framework's 3D vector.
namespace bririlin.unity.m3d4.util3d
{
	public class Vector3D
	{
		private float x_, y_, z_;

		public void Set(float x, float y, float z) { x_ = x; y_ = y; z_ = z; }

		public float GetX() { return x_; }
		public float GetY() { return y_; }

		// Scales to length 1; a zero vector stays zero.
		public void Normalize()
		{
			float len = (float)System.Math.Sqrt(x_ * x_ + y_ * y_ + z_ * z_);
			if (len == 0) return;
			x_ /= len; y_ /= len; z_ /= len;
		}
	}
}
