/*
 * Scores how closely a pointer path follows a reference polyline. SetStroke supplies the points,
 * and BeginStroke resets per-attempt state at the first pointer position. TraceStroke, or the
 * alternative TraceStroke2, is then called with each new pointer position and returns true once
 * the attempt has ended: by reaching the last point (valid true) or by straying (valid false).
 * Traced positions add distance samples to running sums, which Evaluate turns into mean, variance
 * and standard deviation. The fields i, last_p, ended and valid carry the tracking state between
 * calls.
 */
using UnityEngine;

public class DStrokeTester{
    Vector2[] points;
    Vector2 last_p;
    /// <summary>
    /// Index of the current segment points[i] to points[i+1] followed by TraceStroke.
    /// </summary>
    public int i;
    public float mean;
    public float variance;
    public float sd;
    public float min;
    public float max;
    /// <summary>
    /// Running sum and sum of squares of the distance samples; n counts the samples and Evaluate
    /// reads all three.
    /// </summary>
    float X_sum;
    float X2_sum;
    int n;
    float K;
    float[] distances;

    /// <summary>
    /// Last reference point passed to the two-point acc overload; BeginStroke sets it to points[0].
    /// </summary>
    public Vector2 last_bp;
    public bool ended;
    /// <summary>
    /// First index of the segment window searched by TraceStroke2.
    /// </summary>
    private int segmentIndex;

    /// <summary>
    /// Returns the unbounded parameter t of p's projection on the line a to b; e.g. p=(1,1),
    /// a=(0,0), b=(2,0) gives 2/4 = 0.5. A near-zero-length segment returns 2, so the clamped
    /// version treats p as lying at b.
    /// </summary>
    float Project(Vector2 p, Vector2 a, Vector2 b){
        Vector2 e = b - a;
        float len2 = e.sqrMagnitude;

        if(len2 < 0.00001f)return 2f;

        return Vector2.Dot(p-a, b-a) / len2;
    }

    /// <summary>
    /// Clamping to 0..1 makes Lerp(a, b, result) the closest point of the segment to p.
    /// </summary>
    float Project01(Vector2 p, Vector2 a, Vector2 b){
        return Mathf.Clamp(Project(p, a, b), 0f, 1f);
    }

    /// <summary>
    /// Tolerance radius, in the stroke points' coordinates, both for staying on a segment and for
    /// reaching a point.
    /// </summary>
    public float min_distance = 0.13f;
    LimitedCurvatureCalculator limitedCurvatureCalculator = new LimitedCurvatureCalculator();
    /// <summary>
    /// TraceStroke2 fails once the curvature calculator reports more direction changes than this.
    /// </summary>
    public int maxCurvatureChanges = 3;
    public bool valid = true;

    /// <summary>
    /// Records the gap between a reference point and a pointer position as one sample, and keeps
    /// both as the latest pair.
    /// </summary>
    void acc(Vector2 bp, Vector2 up){
        float d = (bp-up).magnitude;

        last_p = up;
        last_bp = bp;

        X_sum += d;
        X2_sum += d*d;
        n++;

        // min starts at a large sentinel and max at 0, so the first sample sets both.
        if(d < min)min = d;
        if(d > max)max = d;
    }

    void acc(float d){
        X_sum += d;
        X2_sum += d*d;
        n++;

        if(d < min)min = d;
        if(d > max)max = d;
    }

    /// <summary>
    /// Needs a non-empty array before BeginStroke, which reads points[0]; valid and segmentIndex
    /// are not reset here.
    /// </summary>
    public void SetStroke(Vector2[] stroke_points){
        points = stroke_points;
        i = 0;
        n = 0;
        X_sum = 0;
        X2_sum = 0;
        ended = false;
        min = 1000000000f;
        max = 0;
    }

    public void BeginStroke(Vector2 p){
        limitedCurvatureCalculator.Reset();

        last_p = p;
        i = 0;
        n = 0;
        X_sum = 0;
        X2_sum = 0;
        ended = false;
        min = 1000000000f;
        max = 0;
        // The first sample is the gap between the pointer's start and the stroke's first point, so
        // n is at least 1 after this.
        acc(points[0], p);
        valid = true;
        segmentIndex = 0;
    }

    float disl(Vector2 p, Vector2 a, Vector2 b){
        Vector2 normal = new Vector2(b.y - a.y, a.x - b.x);
        return Mathf.Abs(Vector2.Dot(p, normal) + Vector2.Dot(a, normal));
    }

    /// <summary>
    /// Finds how far along the stroke the latest pointer movement reaches and picks the closest
    /// segment in that window. The attempt ends invalid when the pointer is farther than
    /// min_distance from that segment or curvature changes exceed the limit.
    /// </summary>
    public bool TraceStroke2(Vector2 new_p){
        Vector2 a = new_p - last_p;
        int lb = segmentIndex, b = segmentIndex;

        // Extends the window while the next stroke point lies within min_distance of the movement
        // segment last_p to new_p.
        while(b < points.Length - 1){
            Vector2 pt = points[b+1];
            float amt = Mathf.Clamp(Vector2.Dot(pt - last_p, a) / Vector2.Dot(a, a), 0, 1);

            if((last_p + a*amt - pt).sqrMagnitude > min_distance * min_distance) break;

            b++;
        }

        // Among the points swept over, picks the one furthest along the movement direction and
        // shrinks the window to it.
        float mx = float.NegativeInfinity;
        int mx_index = -1;
        for(int j = lb + 1; j < b; j++){
            Vector2 v = points[j];
            float am = Vector2.Dot(a, v - last_p);
            if(am > mx){
                mx_index = j;
                mx = am;
            }
        }

        if(mx_index > 0){
            b = mx_index;
        }

        // Keeps b+1 a valid index for the segment loop below.
        if(b >= points.Length - 1)
            b--;

        // best holds the squared distance from new_p to the nearest segment in the window, and
        // besti that segment's index.
        float best = float.PositiveInfinity;
        Vector2 bestc = Vector2.zero;
        int besti = 0;
        for(int i = lb; i <= b; i ++){
            Vector2 p = points[i];
            Vector2 d = points[i+1] - p;
            float amt = Mathf.Clamp(Vector2.Dot(new_p - p, d) / Vector2.Dot(d, d), 0, 1);

            Vector2 c = p + d*amt;
            Vector2 df = c - new_p;
            float bc = df.sqrMagnitude;

            if(bc < best){
                best = bc;
                besti = i;
                df = new Vector2(-d.y, d.x);
                Vector2 nd = df.normalized;
                float projenc = Vector2.Dot(c - new_p, nd);
            }

            if(bc > 10000000f)Debug.Log("error goes here");
        }
        // The calculator receives the nearest distance in units of min_distance, together with the
        // movement length.
        limitedCurvatureCalculator.AddValue(Mathf.Sqrt(best)/min_distance, a.magnitude);

        if(best > 10000000f)Debug.Log("error goes here");
        if(best > min_distance * min_distance || limitedCurvatureCalculator.dirChanges > maxCurvatureChanges){
            valid = false;
            ended = true;
            return true;
        }

        for(int i = segmentIndex+1; i < besti; i ++){
        }

        segmentIndex = besti;

        // The stroke can finish only from its last segment, and only when the pointer is within
        // min_distance of the final point.
        if(segmentIndex == points.Length-2){
            float range = min_distance;
            Vector2 df = points[points.Length-1] - new_p;
            if(df.magnitude < range){ valid = true;ended = true;return true;}
        }

        last_p = new_p;

        return ended;
    }

    /// <summary>
    /// Keeps the pointer on segment i. d1 is the pointer's distance to that segment, and d2 is the
    /// distance from the segment's end point to the movement segment last_p to new_p. When both are
    /// too far, it steps back through earlier segments; otherwise it steps forward over each point
    /// the movement passed near.
    /// </summary>
    public bool TraceStroke(Vector2 new_p){
        Vector2 dif = new_p - last_p;
        // Once the attempt has ended, further calls change nothing and keep returning true.
        if(ended || valid == false) return true;
        
        float pro01 = Project01(new_p, points[i], points[i+1]);
        float pro02 = Project01(points[i+1], last_p, new_p);

        float d1 = (Vector2.Lerp(points[i], points[i+1], pro01) - new_p).magnitude;
        float d2 = (Vector2.Lerp(last_p, new_p, pro02) - points[i+1]).magnitude;

        if(d1 >= min_distance && d2 >= min_distance){
            // Backward search: each earlier point must lie near the movement segment, or the
            // attempt fails; it stops at the first segment the pointer is within min_distance of.
            do{
                int pind = i;
                i--;
                if(i < 0){
                    valid = false;
                    ended = true;
                    break;
                }

                pro02 = Project01(points[pind], last_p, new_p);
                d2 = (Vector2.Lerp(last_p, new_p, pro02) - points[pind]).magnitude;

                if(d2 >= min_distance){
                    valid = false;
                    ended = true;
                    break;
                }

                pro01 = Project01(new_p, points[i], points[pind]);
                d1 = (Vector2.Lerp(points[i], points[i+1], pro01) - new_p).magnitude;
            }while(!(d1 < min_distance));
        }else{

            // Forward search: advances i while the movement passes within min_distance of the next
            // point, so a quick swipe over two points advances i by two in one call.
            while(true){
                int nind = i+1;
                if(nind >= points.Length){
                    valid = false;
                    ended = true;
                    break;
                }

                pro01 = Project01(new_p, points[i], points[nind]);
                d1 = (Vector2.Lerp(points[i], points[i+1], pro01) - new_p).magnitude;

                pro02 = Project01(points[nind], last_p, new_p);
                d2 = (Vector2.Lerp(last_p, new_p, pro02) - points[nind]).magnitude;

                if(d2 < min_distance){
                    i = nind;
                    // Reaching the final point counts only if the pointer itself is within
                    // min_distance of it.
                    if(nind >= points.Length - 1){
                        if((new_p - points[nind]).magnitude < min_distance){ended = true;valid = true;break;}
                    }
                    continue;
                }

                // Being near neither the next point nor the current segment means the pointer
                // strayed.
                if(d1 >= min_distance){
                    ended = true;
                    valid = false;
                }
                break;
            }
        }

        // Each call adds d1 as one sample.
        acc(d1);
        last_p = new_p;

        return ended;
    }

    public void Evaluate(){
        if(!ended){
            // An unfinished attempt adds the distance from the last pointer position to every
            // remaining point, so skipping part of the stroke raises the mean.
            for(int j = i+1; j < points.Length; j++) // advance until the end
                acc(points[j], last_p); 
        }

        // Uses variance = X2_sum/n - mean²; e.g. samples 1 and 3 give sums 4 and 10, mean 2,
        // variance 5-4 = 1 and sd 1.
        mean = X_sum / n;
        variance = (X2_sum / n) - (mean * mean);
        sd = Mathf.Sqrt(variance);
    }
}
