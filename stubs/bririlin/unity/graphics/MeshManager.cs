// Stand-in for the port framework's mesh batcher (bririlin.unity.graphics.MeshManager): draws
// nothing, so the depth settings have no effect.
namespace bririlin.unity.graphics
{
	public class MeshManager
	{
		public void SetDepth(int depth, bool add) { }
		public void SetDepthFront() { }
		public void SetDepthLayer(int layer) { }
	}
}
