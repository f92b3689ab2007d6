/*
 * Holds a grid cell's coordinates plus the cost, previous-node link and done flag of a path
 * search. Init resets those three so the node can be reused for another search.
 */
namespace game
{
    using Assets.Scripts.data;
    using java.util;
    using bririlin.unity.util;

    public class Node
    {
        public Node(sbyte x, sbyte y)
        {
            x_ = x;
            y_ = y;
            Init();
        }

        public void Init()
        {
            cost_ = int.MaxValue;
            from_ = null;
            done_ = false;
        }

        public int GetX()
        {
            return x_;
        }

        public int GetY()
        {
            return y_;
        }

        public sbyte x_, y_;
        public int cost_;
        public Node from_;
        public bool done_;
    }
}
