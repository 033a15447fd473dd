// Stand-in for the iso engine library's path finding (AStar, AStarMap2D, Coordinates): A* over a grid,
// four neighbours. AStarMap2D(map, wall): map[x, y] is the cost of entering tile (x, y); a tile holding
// the wall value or a negative value cannot be entered, costs below 1 count as 1.
using System;
using System.Collections.Generic;

public class Coordinates
{
    public int x;
    public int y;

    public Coordinates(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public override bool Equals(object obj)
    {
        Coordinates other = obj as Coordinates;
        return other != null && other.x == x && other.y == y;
    }

    public override int GetHashCode()
    {
        return x * 7919 + y;
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ")";
    }
}

public class AStarMap2D
{
    private readonly int[,] map;
    private readonly int wall;

    public AStarMap2D(int[,] map, int wall)
    {
        this.map = map;
        this.wall = wall;
    }

    public int Width { get { return map.GetLength(0); } }
    public int Height { get { return map.GetLength(1); } }

    public bool IsWalkable(int x, int y)
    {
        return x >= 0 && y >= 0 && x < Width && y < Height && map[x, y] != wall && map[x, y] >= 0;
    }

    public int Cost(int x, int y)
    {
        return Math.Max(1, map[x, y]);
    }
}

public class AStar
{
    private static readonly int[] dx = { 1, -1, 0, 0 };
    private static readonly int[] dy = { 0, 0, 1, -1 };

    // The tiles to walk from start (not included) to goal (included); empty when start is the goal,
    // null when the goal cannot be reached.
    public List<Coordinates> FindPath(AStarMap2D map, Coordinates start, Coordinates goal)
    {
        if (start == null || goal == null || !map.IsWalkable(goal.x, goal.y))
            return null;
        if (start.Equals(goal))
            return new List<Coordinates>();

        Dictionary<Coordinates, int> cost = new Dictionary<Coordinates, int>();
        Dictionary<Coordinates, Coordinates> cameFrom = new Dictionary<Coordinates, Coordinates>();
        PriorityQueue<Coordinates, int> open = new PriorityQueue<Coordinates, int>();
        Coordinates first = new Coordinates(start.x, start.y);
        cost[first] = 0;
        open.Enqueue(first, Distance(first, goal));

        while (open.TryDequeue(out Coordinates current, out int priority))
        {
            if (current.Equals(goal))
            {
                List<Coordinates> path = new List<Coordinates>();
                for (Coordinates c = current; !c.Equals(first); c = cameFrom[c])
                    path.Add(c);
                path.Reverse();
                return path;
            }
            if (priority > cost[current] + Distance(current, goal))
                continue;
            for (int i = 0; i < 4; i++)
            {
                Coordinates next = new Coordinates(current.x + dx[i], current.y + dy[i]);
                if (!map.IsWalkable(next.x, next.y))
                    continue;
                int nextCost = cost[current] + map.Cost(next.x, next.y);
                if (cost.TryGetValue(next, out int known) && known <= nextCost)
                    continue;
                cost[next] = nextCost;
                cameFrom[next] = current;
                open.Enqueue(next, nextCost + Distance(next, goal));
            }
        }
        return null;
    }

    private static int Distance(Coordinates a, Coordinates b)
    {
        return Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y);
    }
}
