/*
 * Loads reference strokes from text and offers Catmull-Rom spline helpers. readStroke parses the
 * text into one point array per stroke, and the constructor keeps these in points. cri and crit
 * evaluate a spline segment and its derivative between its two middle control points.
 * computeLength, error, criInflection and flat build on cri to measure, compare and subdivide such
 * segments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using System.Globalization;

public class DStrokes{
    public Vector2[][] points;

    /// <summary>
    /// Copies each parsed stroke array into a new outer array; the inner arrays are shared with the
    /// parse result.
    /// </summary>
    public DStrokes(string text){
        Vector2[][] cmp = readStroke(text);
        points = new Vector2[cmp.Length][];

        for(int i = 0; i < points.Length; i++){
            points[i] = cmp[i];
        }
    }

    /// <summary>
    /// Catmull-Rom point between b and c, with a and d as neighbours; t is clamped to 0..1, so t=0
    /// gives b and t=1 gives c.
    /// </summary>
    public static Vector2 cri(Vector2 a, Vector2 b, Vector2 c, Vector2 d, float t){
        if(t < 0)t = 0;if(t > 1)t = 1;

        return ((b * 2) + (-a + c) * t + (a*2 - b*5 + c*4 - d) * t * t + (-a + b*3 - c*3 + d) * t * t * t) * 0.5f;
    }

    /// <summary>
    /// Derivative of cri with respect to t, the curve's tangent at t.
    /// </summary>
    public static Vector2 crit(Vector2 a, Vector2 b, Vector2 c, Vector2 d, float t){
        if(t < 0)t = 0;if(t > 1)t = 1;

        return (-a + c + (a*2 - b*5 + c*4 - d) * 2 * t + (-a + b*3 - c*3 + d) * 3 * t * t) * 0.5f;
    }

    /// <summary>
    /// Approximates arc length by summing distances between successive cri samples at t = 1/7, 2/7
    /// … 1, with the first distance measured from a.
    /// </summary>
    public static float computeLength(Vector2 a, Vector2 b, Vector2 c, Vector2 d){
        int steps = 8;
        Vector2 lap = a;
        float sum = 0;
        for(int i = 1; i < steps; i++){
            float t = ((float)i)/(steps-1);
            Vector2 p = cri(a, b, c, d, t);
            sum += (p - lap).magnitude;
            lap = p;
        }
        return sum;
    }

    /// <summary>
    /// Returns the first root in the open range 0..1 of A·t² + B·t + C, whose terms are cross
    /// products of the segment's polynomial coefficients, or -1 when there is no such root.
    /// </summary>
    float criInflection(Vector2 a, Vector2 b, Vector2 c, Vector2 d){
        float A, B, C;

        Vector2 a_ = -a + c;
        Vector2 b_ = a*2 - b*5 + c*4 - d;
        Vector2 c_ = -a + b*3 - c*3 + d;

        A = 1.5f * (b_.x * c_.y - b_.y * c_.x);
        B = 1.6f * (a_.x * c_.y - a_.y * c_.x);
        C = 0.5f * (a_.x * b_.y - a_.y * b_.x);
        float Discriminant = B*B-4*A*C;

        if(Discriminant > 0){
            float sq = Mathf.Sqrt(Discriminant);
            float t = (-B - sq) / (2 * A);
            if(t > 0 && t < 1)
                return t;
            t = (-B + sq) / (2 * A);
            if(t > 0 && t < 1)
                return t;
            return -1f;
        }else return -1f;
    }

    /// <summary>
    /// Expects lines giving the stroke count, then for each stroke its point count followed by x
    /// and y on separate lines; e.g. "1","2","0","0","1","0.5" gives one stroke through (0,0) and
    /// (1,0.5).
    /// </summary>
    public static Vector2[][] readStroke(string s){
        string[] streams = Regex.Split(s, "\n");
        int stream = 0;
        // int.Parse uses the current culture; float.Parse uses the invariant culture, so decimal
        // separators do not depend on the device locale.
        int pnum = int.Parse(streams[stream++]);
        Vector2[][] points = new Vector2[pnum][];

        for(int k = 0; k < pnum; k++){
            int count = int.Parse(streams[stream++]);
            points[k] = new Vector2[count];

            for(int i = 0; i < count; i++){
                points[k][i] = new Vector2(float.Parse(streams[stream++], CultureInfo.InvariantCulture), float.Parse(streams[stream++], CultureInfo.InvariantCulture));
            }
        }

        return points;
    }

    /// <summary>
    /// Returns the largest error, over a few sample times, of the curve described by
    /// a -> b -> c -> d against the straight segment b -> c.
    /// </summary>
    /// <param name="a"> First point in the curve. </param>
    /// <param name="b"> Second point in the curve. </param>
    /// <param name="c"> Third point in the curve. </param>
    /// <param name="d"> Fourd point in the curve. </param>
    float error(Vector2 a, Vector2 b, Vector2 c, Vector2 d){
        int steps = 3;
        float err = 0f;

        for(int i = 0; i < steps; i++){
            // With steps 3, samples fall at t = 1/5, 2/5 and 3/5, each compared with the chord
            // point at the same t.
            float t = (float)(i+1) / (steps+2);
            Vector2 target = cri(a, b, c, d, t);
            Vector2 pr = (b + (c-b)*t);
            float terr = (target - pr).magnitude;
            if(terr > err)
                err = terr;
        }

        return err;
    }

    /// <summary>
    /// Subdivides a polyline where it bends. Working from the end, each pair next, end is treated
    /// as a spline segment with start before it and lap after it. When the pair is longer than
    /// min_dis and error exceeds max_error, the spline point at t=0.5 is inserted between them and
    /// the pair is retried; otherwise the pair goes to the output.
    /// </summary>
    Vector2[] flat(Vector2[] points, float max_error, float min_dis){
        Stack<Vector2> open = new Stack<Vector2>();
        for(int i = 0; i < points.Length; i++){
            open.Push(points[i]);
        }

        Stack<Vector2> outsw = new Stack<Vector2>();
        // lap starts as the last point, which is also the first end popped.
        Vector2 lap = open.Peek();

        while(open.Count > 1){
            Vector2 end = open.Pop();
            Vector2 next = open.Pop();

            Vector2 start = next;

            // At the front of the list, the segment's own start is reused as its preceding
            // neighbour.
            if(open.Count > 0){
                start = open.Peek();
            }

            bool flat = true;
            if((next - end).magnitude > min_dis && error(start, next, end, lap) > max_error){
                flat = false;
            }

            if(!flat){
                Vector3 mid = cri(start, next, end, lap, 0.5f);
                open.Push(next);
                open.Push(mid);
                open.Push(end);
                continue;
            }else{
                outsw.Push(end);
                outsw.Push(next);
                lap = next;
            }
        }

        // A single leftover point is passed through unchanged.
        while(open.Count > 0){
            outsw.Push(open.Pop());
        }

        // outsw holds the points in reverse, so popping restores the original front-to-back order.
        Vector2[] o = new Vector2[outsw.Count];
        int oi = 0;
        while(outsw.Count > 0){
            o[oi ++] = outsw.Pop();
        }

        return o;
    }
}
