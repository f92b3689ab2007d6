// Stand-in for the port framework's mesh batcher (bririlin.unity.graphics.MeshManager): draws
// nothing, keeps the depth settings.
namespace bririlin.unity.graphics
{
	public class MeshManager
	{
		private int depth_, layer_;
		private bool depthAdd_, front_;

		public void SetDepth(int depth, bool add) { depth_ = depth; depthAdd_ = add; front_ = false; }
		public void SetDepthFront() { front_ = true; }
		public void SetDepthLayer(int layer) { layer_ = layer; }
		public int GetDepth() { return depth_; }
		public int GetDepthLayer() { return layer_; }
	}
}
