/*
 * Static Unity math helpers: curve interpolation, plane and segment projection, reflection
 * matrices, intercept aiming, a quadratic solver, unclamped lerps, random helpers and a bit-trick
 * inverse square root. The methods are stateless apart from InvSqrt, which writes through the
 * shared static union field. Both CalculateIntersection overloads build a quadratic in time and
 * hand it to SolveQuadratic. PointPlaneProjection is built on PointPlaneDistance.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class MathUtils
{
    /// <summary>
    /// Scratch union reused by every InvSqrt call to reinterpret bits between float and int.
    /// </summary>
    private static FastInverseUnion fast;

    /// <summary>
    /// Reads column 2 as the forward axis and column 1 as the up axis, so only the rotation part of
    /// a TRS matrix is used; scale does not matter because LookRotation normalizes.
    /// </summary>
    public static Quaternion QuaternionFromMatrix(Matrix4x4 m) { return Quaternion.LookRotation(m.GetColumn(2), m.GetColumn(1)); }

    public static Vector3 LineIntersection(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2)
    {
        return a1 + (b1 - a1) * 0.5f;

    }

    /// <summary>
    /// Quadratic Bezier: t=0 gives p0, t=1 gives p2, and t=0.5 gives 0.25*p0 + 0.5*p1 + 0.25*p2, so
    /// p1 pulls the curve but is not passed through.
    /// </summary>
    public static Vector3 BezierInterpolation(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        Vector3 p = Mathf.Pow(1 - t, 2) * p0 +
          2 * (1 - t) * t * p1 +
                     Mathf.Pow(t, 2) * p2;

        return p;
    }
    
    
    /// <summary>
    /// Catmull-Rom segment between p1 and p2, with p0 and p3 shaping the tangents. At x=1 the p0
    /// and p3 terms cancel and the p1 terms leave p1 + (p2 - p1) = p2.
    /// </summary>
    public static Vector3 CubicInterpolation(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float x)
    {
        Vector3 q = p1 + 0.5f * x * (p2 - p0 + x * (2.0f * p0 - 5.0f * p1 + 4.0f * p2 - p3 + x * (3.0f * (p1 - p2) + p3 - p0)));
        return q;

    }
    

    /// <summary>
    /// Signed distance, positive on the side the normal points to, and in true units only if
    /// planeNormal is normalized. Example: normal up, planePoint (0,2,0), point (0,5,0) gives
    /// planeD = -2 and distance 3.
    /// </summary>
    public static float PointPlaneDistance(Vector3 point, Vector3 planeNormal, Vector3 planePoint)
    {
        float planeD = Vector3.Dot(-planeNormal, planePoint);
        float distance = Vector3.Dot(point, planeNormal) + planeD;
        return distance;
    }

    
    /// <summary>
    /// Packs the plane as (n.x, n.y, n.z, d) with n·x + d = 0; the Vector3-to-Vector4 conversion
    /// sets w to 0 before d overwrites it.
    /// </summary>
    public static Vector4 PlaneEquation(Vector3 planeNormal, Vector3 planePoint)
    {
        Vector4 v4 = planeNormal;
        float planeD = Vector3.Dot(-planeNormal, planePoint);
        v4.w = planeD;
        return v4;
    }


    public static Vector3 InsideUnitHemisphere()
    {
        return InsideUnitHemisphere(Vector3.up);
    }

    /// <summary>
    /// The sphere sample is flipped onto the side of up. Its length is then replaced by its
    /// component along up, so points near the rim shrink toward the centre.
    /// </summary>
    public static Vector3 InsideUnitHemisphere(Vector3 up)
    {
        Vector3 randomVec = Random.insideUnitSphere;
        if (Vector3.Dot(randomVec, up) < 0.0f)
            randomVec = -randomVec;
        return Mathf.Abs(Vector3.Dot(randomVec, up)) * randomVec.normalized;
    }

    /// <summary>
    /// Expects a normalized (a,b,c,d) plane, as from PlaneEquation. For y=2, i.e. (0,1,0,-2), m11 =
    /// -1 and m13 = 4, so y' = 4 - y and y=5 maps to -1.
    /// </summary>
    public static Matrix4x4 CalculateReflectionMatrix(Vector4 plane)
    {
        Matrix4x4 reflectionMat;
        reflectionMat = new Matrix4x4();
        reflectionMat.m00 = (1F - 2F * plane[0] * plane[0]);
        reflectionMat.m01 = (-2F * plane[0] * plane[1]);
        reflectionMat.m02 = (-2F * plane[0] * plane[2]);
        reflectionMat.m03 = (-2F * plane[3] * plane[0]);

        reflectionMat.m10 = (-2F * plane[1] * plane[0]);
        reflectionMat.m11 = (1F - 2F * plane[1] * plane[1]);
        reflectionMat.m12 = (-2F * plane[1] * plane[2]);
        reflectionMat.m13 = (-2F * plane[3] * plane[1]);

        reflectionMat.m20 = (-2F * plane[2] * plane[0]);
        reflectionMat.m21 = (-2F * plane[2] * plane[1]);
        reflectionMat.m22 = (1F - 2F * plane[2] * plane[2]);
        reflectionMat.m23 = (-2F * plane[3] * plane[2]);

        reflectionMat.m30 = 0F;
        reflectionMat.m31 = 0F;
        reflectionMat.m32 = 0F;
        reflectionMat.m33 = 1F;

        return reflectionMat;
    }

    /// <summary>
    /// Subtracts the signed distance along the normal, e.g. (0,5,0) with distance 3 lands on
    /// (0,2,0); exact only for a unit normal.
    /// </summary>
    public static Vector3 PointPlaneProjection(Vector3 point, Vector3 planeNormal, Vector3 planePoint)
    {

        float distance = PointPlaneDistance(point, planeNormal, planePoint);
        Vector3 pointOnPlane = point - planeNormal * distance;
        return pointOnPlane;
    }

    /// <summary>
    /// Hermite basis: t=0 returns p0 and t=1 returns p1, while m0 and m1 are the tangents at those
    /// ends.
    /// </summary>
    public static Vector3 CubicHermitSpline(Vector3 p0, Vector3 m0, Vector3 p1, Vector3 m1, float t)
    {
        float t2 = t * t;
        float t3 = t2 * t;
        return (2.0f * t3 - 3.0f * t2 + 1.0f) * p0 + (t3 - 2.0f * t2 + t) * m0 + (-2.0f * t3 + 3.0f * t2) * p1 + (t3 - t2) * m1;
    }

    /// <summary>
    /// Cubic Bezier through three rounds of lerping. Vector3.Lerp clamps t to [0,1], so the curve
    /// does not extrapolate past p0 or p1.
    /// </summary>
    public static Vector3 BezierDeCasteljau(Vector3 p0, Vector3 tangentP0, Vector3 tangentP1, Vector3 p1, float t)
    {
        Vector3 bezierPt;
        Vector3 Q0 = Vector3.Lerp(p0, tangentP0, t);
        Vector3 Q1 = Vector3.Lerp(tangentP0, tangentP1, t);
        Vector3 Q2 = Vector3.Lerp(tangentP1, p1, t);

        Vector3 R0 = Vector3.Lerp(Q0, Q1, t);
        Vector3 R1 = Vector3.Lerp(Q1, Q2, t);

        bezierPt = Vector3.Lerp(R0, R1, t);
        return bezierPt;
    }


    // Return closest point to p on segment (A,B) and t, where t is the parameter in the segment equation A + t * (B - A)
    public static Vector3 ProjectPointToLineSegment(Vector3 A, Vector3 B, Vector3 p, out float t)
    {
        Vector3 AB = B - A;							// Direction vector of segment AB
        float ab2 = Vector3.Dot(AB, AB);			// The squared length of segment AB
        Vector3 Ap = p - A;
        // A and B must differ; otherwise ab2 is zero and t is not finite. t is left unclamped, so
        // A(0,0,0), B(10,0,0), p(15,3,0) returns B with t = 1.5.
        t = Vector3.Dot(Ap, AB) / ab2;					// The normalized "distance" from a to closest point

        Vector3 closestPoint;
        if (t < 0.0f)
            closestPoint = A; 						// Clamp to A
        else if (t > 1.0f)
            closestPoint = B; 						// Clamp to B
        else
            closestPoint = A + t * AB;					// Projection falls on the segment
        return closestPoint;
    }

    /// <summary>
    /// Same unclamped t as ProjectPointToLineSegment, without building the point.
    /// </summary>
    public static float ProjectPointToLineSegmentAndReturnT(Vector3 A, Vector3 B, Vector3 p)
    {
        Vector3 AB = B - A;
        float ab2 = AB.sqrMagnitude;
        Vector3 Ap = p - A;
        float t = (Ap.x * AB.x + Ap.y * AB.y + Ap.z * AB.z) / ab2;
        return t;
    }

    /// <summary>
    /// Projects onto the infinite line through A and B, so the result may lie outside the segment.
    /// </summary>
    public static Vector3 ProjectPointToLineSegmentWithoutClamping(Vector3 A, Vector3 B, Vector3 p)
    {
        Vector3 AB = B - A;							// Direction vector of segment AB
        float ab2 = Vector3.Dot(AB, AB);			// The squared length of segment AB
        Vector3 Ap = p - A;
        float t = Vector3.Dot(Ap, AB) / ab2;					// The normalized "distance" from a to closest point
        return A + t * AB;					// Projection falls on the segment
    }
    

    public static Vector3 ProjectPointToLineSegmentIgnoringY(Vector3 A, Vector3 B, Vector3 p, out float t)
    {
        Vector3 AB = B - A; // Direction vector of segment AB
        // Only X and Z feed t, so height differences of p do not change the result. The returned
        // point still takes a Y interpolated between A and B.
        float ab2 = AB.x * AB.x + AB.z * AB.z;

        Vector3 Ap = p - A;
        t = (Ap.x * AB.x + Ap.z * AB.z) / ab2; // The normalized "distance" from a to closest point

        Vector3 closestPoint;
        if (t < 0.0f)
            closestPoint = A; 						// Clamp to A
        else if (t > 1.0f)
            closestPoint = B; 						// Clamp to B
        else
            closestPoint = A + t * AB;					// Projection falls on the segment
        return closestPoint;
    }
    
    

    /// <summary>
    /// XZ-only t, unclamped; A and B must differ in X or Z.
    /// </summary>
    public static float ProjectPointToLineSegmentIgnoringYAndReturnT(Vector3 A, Vector3 B, Vector3 p)
    {
        Vector3 AB = B - A; // Direction vector of segment AB
        float ab2 = AB.x * AB.x + AB.z * AB.z;

        Vector3 Ap = p - A;
        return (Ap.x * AB.x + Ap.z * AB.z) / ab2; // The normalized "distance" from a to closest point
    }

    /// <summary>
    /// XZ-only t applied to the full 3D line, with no clamping to the segment.
    /// </summary>
    public static Vector3 ProjectPointToLineSegmentIgnoringYWithoutClamping(Vector3 A, Vector3 B, Vector3 p)
    {
        Vector3 AB = B - A; // Direction vector of segment AB
        float ab2 = AB.x * AB.x + AB.z * AB.z;

        Vector3 Ap = p - A;
        float t = (Ap.x * AB.x + Ap.z * AB.z) / ab2; // The normalized "distance" from a to closest point

        return A + t * AB; // Projection falls on the segment
    }


    /// <summary>
    /// Degrees in [-180, 180], positive when v1×v2 points along n. Example: v1 right, v2 forward, n
    /// up gives cross (0,-1,0), so atan2(-1, 0) returns -90.
    /// </summary>
    public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
    {
        return Mathf.Atan2(
            Vector3.Dot(n, Vector3.Cross(v1, v2)),
            Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
    }

    public static float SqrMagnitude(float dx, float dy)
    {
        return dx * dx + dy * dy;
    }


    public static float RandomSign()
    {
        // Returns -1 or +1, each about half the time.
        return Random.value < 0.5f ? -1.0f : 1.0f;
    }

    /// <summary>
    /// Takes absolute values so negative sizes still give valid extents.
    /// </summary>
    public static Bounds NewBounds(Vector3 center, Vector3 size)
    {
        size.x = Mathf.Abs(size.x);
        size.y = Mathf.Abs(size.y);
        size.z = Mathf.Abs(size.z);

        return new Bounds(center, size);
    }


    /// <summary>
    /// Calculates the position to shoot at to hit a target.
    /// </summary>
    /// <returns>True if a possible position was found, otherwise false.</returns>
    public static bool CalculateIntersection(Vector2 srcPos, Vector2 targetPos, Vector2 targetVelocity, float firingSpeed, out Vector2 shootAtPosition)
    {
        float velX = targetPos.x - srcPos.x;
        float velY = targetPos.y - srcPos.y;

        float targetVelX = targetVelocity.x;
        float targetVelY = targetVelocity.y;


        // Solves |d + v·t| = s·t, where d is target minus source, v is target velocity and s is
        // firing speed. Squaring gives (v·v - s²)t² + 2(v·d)t + d·d = 0.
        float A = (targetVelX * targetVelX + targetVelY * targetVelY) - (firingSpeed * firingSpeed);
        float B = 2 * (targetVelX * velX + targetVelY * velY);
        float C = velX * velX + velY * velY;


        float[] roots = SolveQuadratic(A, B, C);
        if (roots != null)
        {
            float t1 = roots[0];
            float t2 = roots[1];
            
            // Takes the earliest positive time. Example: target (10,0), still, speed 5 gives roots
            // 2 and -2; -2 is rejected, t = 2 and the aim point is (10,0).
            float t = Mathf.Min(t1, t2);
            if (t < 0.0f)
                t = Mathf.Max(t1, t2);
            // Zero time is not accepted, so the all-zero result of SolveQuadratic reports failure.
            if (t > 0.0f)
            {
                shootAtPosition.x = targetPos.x + targetVelocity.x * t;
                shootAtPosition.y = targetPos.y + targetVelocity.y * t;
                return true;
            }
        }

        shootAtPosition = Vector2.zero;
        return false;
    }


    /// <summary>
    /// Calculates the position to shoot at to hit a target.
    /// </summary>
    /// <returns>True if a possible position was found, otherwise false.</returns>
    public static bool CalculateIntersection(Vector3 srcPos, Vector3 targetPos, Vector3 targetVelocity, float firingSpeed, out Vector3 shootAtPosition)
    {
        float velX = targetPos.x - srcPos.x;
        float velY = targetPos.y - srcPos.y;
        float velZ = targetPos.z - srcPos.z;

        float targetVelX = targetVelocity.x;
        float targetVelY = targetVelocity.y;
        float targetVelZ = targetVelocity.z;


        float A = (targetVelX * targetVelX + targetVelY * targetVelY + targetVelZ * targetVelZ) - (firingSpeed * firingSpeed);
        float B = 2 * (targetVelX * velX + targetVelY * velY + targetVelZ * velZ);
        float C = velX * velX + velY * velY + velZ * velZ;


        float[] roots = SolveQuadratic(A, B, C);
        if (roots != null)
        {
            float t1 = roots[0];
            float t2 = roots[1];

            float t = Mathf.Min(t1, t2);
            if (t < 0.0f)
                t = Mathf.Max(t1, t2);
            if (t > 0.0f)
            {
                shootAtPosition.x = targetPos.x + targetVelocity.x * t;
                shootAtPosition.y = targetPos.y + targetVelocity.y * t;
                shootAtPosition.z = targetPos.z + targetVelocity.z * t;
                return true;
            }
        }

        // Vector2.zero converts to Vector3.zero here.
        shootAtPosition = Vector2.zero;
        return false;
    }

    /// <summary>
    /// Returns null when there is no real root. Otherwise it returns two roots, the same value
    /// twice when the equation is linear.
    /// </summary>
    public static float[] SolveQuadratic(float a, float b, float c)
    {
        float[] roots = null;

        if (Mathf.Abs(a) < 1e-6f)
        {
            if (Mathf.Abs(b) < 1e-6f)
            {
                // a, b and c all near zero means every t solves, which is reported as {0, 0}; a, b
                // near zero with a nonzero c gives null.
                if (Mathf.Abs(c) < 1e-6f)
                {
                    roots = new float[2];
                }
            }
            else
            {
                float root = -c / b;
                roots = new float[2];
                roots[0] = root;
                roots[1] = root;
            }
        }
        else
        {
            // A negative discriminant leaves roots null. Root order depends on the sign of a, so
            // callers use Min and Max.
            float det = b * b - 4 * a * c;
            if (det >= 0.0f)
            {
                det = Mathf.Sqrt(det);
                float twoA = 2.0f * a;
                float root1 = (-b - det) / twoA;
                float root2 = (-b + det) / twoA;
                roots = new float[2];
                roots[0] = root1;
                roots[1] = root2;
            }
        }
        return roots;
    }

    /// <summary>
    /// Returns from unchanged when the two rotations are equal or the step is zero.
    /// </summary>
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        if (from != to && maxDegreesDelta != 0.0f)
        {
            return Quaternion.RotateTowards(from, to, maxDegreesDelta);
        }

        return from;
    }


    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
    {
        // Uses this frame's Time.deltaTime.
        float deltaTime = Time.deltaTime;
        return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, deltaTime);
    }

    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
    {
        float deltaTime = Time.deltaTime;
        float maxSpeed = Mathf.Infinity;
        return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, deltaTime);
    }
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
    {
        // With no elapsed time the value and currentVelocity are left unchanged.
        if (deltaTime <= 0.0f) return current;

        return Mathf.SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, deltaTime);
    }

    /// <summary>
    /// Unlike Unity's Lerp these do not clamp, so t outside [0,1] extrapolates.
    /// </summary>
    public static Vector3 Lerp(Vector3 from, Vector3 to, float t)
    {
        return new Vector3(
             from.x + (to.x - from.x) * t,
             from.y + (to.y - from.y) * t,
             from.z + (to.z - from.z) * t);
    }

    public static Vector2 Lerp(Vector2 from, Vector2 to, float t)
    {
        return new Vector2(
            from.x + (to.x - from.x) * t,
            from.y + (to.y - from.y) * t);
    }

    public static float Lerp(float from, float to, float t)
    {
        return from + (to - from) * t;
    }

    /// <summary>
    /// Channels are truncated by the byte cast, e.g. 0 to 255 at t=0.5 gives 127.
    /// </summary>
    public static Color32 Lerp(Color32 a, Color32 b, float t)
    {
        return new Color32(
            (byte)(a.r + (b.r - a.r) * t),
            (byte)(a.g + (b.g - a.g) * t),
            (byte)(a.b + (b.b - a.b) * t),
            (byte)(a.a + (b.a - a.a) * t)
        );
    }

    public static float GetMaxComponent(Vector3 v)
    {
        // On ties the later component wins, so (2,2,1) falls through to compare y against z and
        // returns 2.
        if (v.x > v.y)
        {
            if (v.x > v.z)
            {
                return v.x;
            }
            return v.z;
        }
        if (v.y > v.z)
            return v.y;

        return v.z;
    }

    /// <summary>
    /// Returns min..max-1 in shuffled order. For example, min=3 and max=6 starts from {3,4,5}.
    /// </summary>
    public static int[] RandomArrayInRange(int min, int max)
    {
        int[] a = new int[max - min];
        for (int i = min; i < max; ++i)
            a[i - min] = i;

        // Random.Range excludes its integer upper bound, so between 2n and 3n-1 random swaps are
        // made; n = 0 gives no swaps.
        int count = Random.Range(a.Length * 2, a.Length * 3);
        for (int i = 0; i < count; ++i)
        {
            int j = Random.Range(0, a.Length);
            int k = Random.Range(0, a.Length);

            int temp = a[j];
            a[j] = a[k];
            a[k] = temp;
        }
        return a;
    }

    public static Color SmoothStep(Color from, Color to, float t)
    {
        // Mathf.SmoothStep clamps t, so the result stays between the two colours and eases at both
        // ends.
        float smoothT = Mathf.SmoothStep(0f, 1f, t);
        return from * (1f - smoothT) + to * smoothT;
    }


    /// <summary>
    /// Both fields share offset 0, so writing fval and then reading ival gives the same 32 bits as
    /// an int.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct FastInverseUnion
    {
        [FieldOffset(0)]
        public int ival;

        [FieldOffset(0)]
        public float fval;
    }

    /// <summary>
    /// Works for positive x only.
    /// </summary>
    public static float InvSqrt(float x)
    {
        fast.fval = x;
        float xhalf = 0.5f * x;
        // Shifts the float's bit pattern as an integer and subtracts it from the constant, then
        // reads the bits back as a float for the estimate that follows.
        fast.ival = 0x5f3759df - (fast.ival >> 1);
        x = fast.fval;
        // One Newton step refines the estimate.
        x *= (1.5f - xhalf * x * x);
        return x;
    }

    /// <summary>
    /// Times 100000 iterations of each in seconds. Each loop feeds its result back into its input,
    /// so the two loops see different growing values.
    /// </summary>
    public static void BenchmarkInvSqrt()
    {
        float valSqrt = 10.0f;
        float valInvSqrt = 10.0f;

        float startSqrt = Time.realtimeSinceStartup;
        for (int j = 0; j < 100000; j++)
            valSqrt = valSqrt + Mathf.Sqrt(valSqrt);	// Standard sqrt
        float endSqrt = Time.realtimeSinceStartup;

        float startFast = Time.realtimeSinceStartup;
        for (int j = 0; j < 100000; j++)
            valInvSqrt = valInvSqrt + InvSqrt(valInvSqrt);	// Fast inv sqrt
        float endFast = Time.realtimeSinceStartup;

        Debug.Log("Slow time: " + (endSqrt - startSqrt) + " Fast time: " + (endFast - startFast));
    }
}
