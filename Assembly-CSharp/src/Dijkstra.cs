using System;
using System.Collections.Generic;

public class Dijkstra
{
    // class members and accessor functions are treated like a single module
    List<int> queue = new List<int>() { };
    /// <summary>
    /// Runs a full search in the constructor; afterwards dist holds shortest distances from s and
    /// path holds each node's predecessor index as a digit string.
    /// </summary>
    public Dijkstra(double[,] G, int s)
    {
        // uses adjacency matrix representation
        // finds the shortest path from s to every other node

        // check for errors
        if (G.GetLength(0) < 1 || G.GetLength(0) != G.GetLength(1)) { throw new ArgumentException("Graph error, wrong format or no nodes to compute"); }

        int n = G.GetLength(0);

        // do initialization
        Initialize(s, n);

        while (queue.Count > 0)
        {
            // get the next node with lowest distance and remove from queue
            int node = GetNextNode();

            // investigate neighbors
            for (int i = 0; i < n; i++)
            {
                // do some error checking
                if (G[node, i] < 0) { throw new ArgumentException("Graph contains negative edge(s)"); }

                // A zero entry means no edge, so a zero-weight edge cannot be expressed; negative
                // entries throw.
                if (G[node, i] > 0) // found a neighbor
                {
                    // check if this distance is smaller
                    if (dist[i] > dist[node] + G[node, i])
                    {
                        dist[i] = dist[node] + G[node, i];
                        // The node is recorded as i's predecessor, replacing any earlier one.
                        path[i] = node.ToString();
                    }
                }
            }
        }
    }

    public double[] dist { get; private set; }
    public string[] path { get; private set; }

    void Initialize(int s, int len)
    {
        dist = new double[len];
        path = new string[len];
        for (int i = 0; i < len; i++)
        {
            // Unreached nodes keep infinity; the relaxation test never passes for them because
            // infinity plus a weight is still infinity.
            dist[i] = Double.PositiveInfinity;
            queue.Add(i);
        }
        dist[s] = 0;
        path[s] = "-1"; // unstarted
    }

    int GetNextNode()
    {
        double d = Double.PositiveInfinity;
        int n = -1;

        foreach (int i in queue)
        {
            // Using <= means ties go to the later index, and an unreachable node is still picked
            // once all reachable ones are gone, so n is never -1 while the queue is non-empty.
            if (dist[i] <= d)
            {
                d = dist[i];
                n = i;
            }
        }

        queue.Remove(n);
        return n;
    }
}
