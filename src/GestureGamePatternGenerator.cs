using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a pattern's points into the line the player traces: the corners are rounded and the line
/// is cut into pieces laid along it, one radius apart, each hit by a touch within that radius.
/// </summary>
public class GestureGamePatternGenerator : MonoBehaviour
{
    /// <summary>
    /// The pieces of a pattern in tracing order; a looping line closes back on its first piece.
    /// </summary>
    public class PatternLine
    {
        public List<PatternPiece> PatternPieces = new List<PatternPiece>();
        public bool IsLooping;
    }

    /// <summary>
    /// One point of the traced line, with how far along the line it lies (0 at the start, 1 at the end).
    /// </summary>
    public struct PatternPiece
    {
        public Vector3 Position;
        public float Radius;
        public float RelativeDistanceAlongLine;

        /// <summary>
        /// Compares on the line's plane (x, y), whatever depth the point was projected at.
        /// </summary>
        public bool IsWithinRadius(Vector3 point)
        {
            return Vector2.Distance(Position, point) <= Radius;
        }
    }

    // Points along each rounded corner, between the two points where the corner is cut.
    private const int cCornerSteps = 4;

    /// <summary>
    /// Builds the pieces along the points; each corner is cut at the radius from it (at most half
    /// of either side) and joined by a curve. A looping pattern also rounds its first and last
    /// points and runs back to the start.
    /// </summary>
    public PatternLine GenerateCurvedLine(List<Vector3> points, float radius, bool isLooping)
    {
        PatternLine line = new PatternLine();
        line.IsLooping = isLooping;

        List<Vector3> path = RoundCorners(points, radius, isLooping);
        if (isLooping && path.Count > 1)
        {
            path.Add(path[0]);
        }

        float total = 0.0f;
        for (int i = 1; i < path.Count; i++)
        {
            total += Vector3.Distance(path[i - 1], path[i]);
        }

        // Pieces are spread evenly, about one radius apart; an open line keeps a piece on its end,
        // a looping one stops a step short of its start.
        int steps = Mathf.Max(1, Mathf.RoundToInt(total / radius));
        int pieceCount = isLooping ? steps : steps + 1;
        int segment = 1;
        float segmentStart = 0.0f;

        for (int i = 0; i < pieceCount && path.Count > 0; i++)
        {
            float distance = total * i / steps;
            while (segment < path.Count - 1 && segmentStart + Vector3.Distance(path[segment - 1], path[segment]) < distance)
            {
                segmentStart += Vector3.Distance(path[segment - 1], path[segment]);
                segment++;
            }

            Vector3 position = path[0];
            if (path.Count > 1)
            {
                float length = Vector3.Distance(path[segment - 1], path[segment]);
                position = Vector3.Lerp(path[segment - 1], path[segment], length > 0.0f ? (distance - segmentStart) / length : 0.0f);
            }

            PatternPiece piece = new PatternPiece();
            piece.Position = position;
            piece.Radius = radius;
            piece.RelativeDistanceAlongLine = total > 0.0f ? distance / total : 0.0f;
            line.PatternPieces.Add(piece);
        }

        return line;
    }

    private List<Vector3> RoundCorners(List<Vector3> points, float radius, bool isLooping)
    {
        List<Vector3> path = new List<Vector3>();
        int count = points.Count;

        for (int i = 0; i < count; i++)
        {
            bool isEnd = !isLooping && (i == 0 || i == count - 1);
            if (isEnd || count < 3)
            {
                path.Add(points[i]);
                continue;
            }

            Vector3 corner = points[i];
            Vector3 previous = points[(i + count - 1) % count];
            Vector3 next = points[(i + 1) % count];
            float cut = Mathf.Min(radius, Mathf.Min(Vector3.Distance(previous, corner), Vector3.Distance(corner, next)) * 0.5f);

            Vector3 cutIn = corner + (previous - corner).normalized * cut;
            Vector3 cutOut = corner + (next - corner).normalized * cut;

            // A curve from cut to cut that the corner pulls towards it.
            for (int step = 0; step <= cCornerSteps; step++)
            {
                float t = step / (float)cCornerSteps;
                path.Add(Vector3.Lerp(Vector3.Lerp(cutIn, corner, t), Vector3.Lerp(corner, cutOut, t), t));
            }
        }

        return path;
    }
}
