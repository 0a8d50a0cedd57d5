// MathUtils: curves, planes, segment projection, intercept, angles and small helpers.
// LineIntersection and InsideUnitHemisphere are known stubs and not tested.
using System.Linq;
using UnityEngine;
using Xunit;

public class MathUtilsTests : EngineTest
{
    /// <summary>
    /// Vector3 == compares within a small tolerance, so float results pass without exact equality,
    /// and the message shows both vectors when a check fails.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, $"expected {expected}, got {actual}");

    [Fact]
    public void CurvesStartAndEndOnTheirEndPointsAndBendBetween()
    {
        // For the quadratic Bézier at 0.5 the weights are 0.25, 0.5 and 0.25, so the result is
        // 0.5·(1,2,0) + 0.25·(2,0,0) = (1,1,0).
        Vector3 a = Vector3.zero, b = new Vector3(2, 0, 0);
        Near(new Vector3(1, 1, 0), MathUtils.BezierInterpolation(a, new Vector3(1, 2, 0), b, 0.5f));
        Near(b, MathUtils.BezierInterpolation(a, new Vector3(1, 2, 0), b, 1));

        // CubicInterpolation reaches p2 at 1, and its value at 0.5, (1.5,1.125,0), is the
        // Catmull-Rom result for these four points.
        Vector3 p0 = Vector3.zero, p1 = new Vector3(1, 1, 0), p2 = new Vector3(2, 1, 0), p3 = new Vector3(3, 0, 0);
        Near(new Vector3(1.5f, 1.125f, 0), MathUtils.CubicInterpolation(p0, p1, p2, p3, 0.5f));
        Near(p2, MathUtils.CubicInterpolation(p0, p1, p2, p3, 1));

        // The Hermite arguments are point, tangent, point, tangent. At 0.5 the basis weights are
        // 0.5, 0.125, 0.5 and −0.125, so X is 0.5·2 = 1 and Y is 0.125·4 + 0.125·4 = 1.
        Vector3 up4 = new Vector3(0, 4, 0);
        Near(new Vector3(1, 1, 0), MathUtils.CubicHermitSpline(a, up4, b, -up4, 0.5f));
        Near(b, MathUtils.CubicHermitSpline(a, up4, b, -up4, 1));

        // The cubic Bézier weights at 0.5 are 0.125, 0.375, 0.375 and 0.125, so the control points
        // (0,8) and (8,8) with end (8,0) give (3+1, 3+3) = (4,6).
        Vector3 t0 = new Vector3(0, 8, 0), t1 = new Vector3(8, 8, 0), end = new Vector3(8, 0, 0);
        Near(new Vector3(4, 6, 0), MathUtils.BezierDeCasteljau(a, t0, t1, end, 0.5f));
        Near(end, MathUtils.BezierDeCasteljau(a, t0, t1, end, 1));
    }

    [Fact]
    public void PlaneDistanceProjectionEquationAndReflection()
    {
        Vector3 onPlane = new Vector3(0, 2, 0);
        // The distance is signed along the normal from the plane through (0,2,0): a point at y = 5
        // is 5 − 2 = 3 above it and the origin is −2. Projecting moves the point back by that
        // distance.
        Assert.Equal(3f, MathUtils.PointPlaneDistance(new Vector3(5, 5, 5), Vector3.up, onPlane));
        Assert.Equal(-2f, MathUtils.PointPlaneDistance(Vector3.zero, Vector3.up, onPlane));
        Near(new Vector3(5, 2, 5), MathUtils.PointPlaneProjection(new Vector3(5, 5, 5), Vector3.up, onPlane));
        // The plane is stored as (normal, −dot(normal, point)), so y = 2 gives d = −2; reflecting
        // (3,5,1) across it sends y to 2·2 − 5 = −1.
        Vector4 plane = MathUtils.PlaneEquation(Vector3.up, onPlane);
        Assert.Equal(new Vector4(0, 1, 0, -2), plane);
        Near(new Vector3(3, -1, 1), MathUtils.CalculateReflectionMatrix(plane).MultiplyPoint(new Vector3(3, 5, 1)));
    }

    [Fact]
    public void SegmentProjectionClampsThePointButNotT()
    {
        // t is dot(p − a, b − a) / |b − a|², so (3,1,0) gives 6/4 = 1.5 and (−1,1,0) gives −0.5.
        // The returned point is clamped to the segment's ends, but t is handed back as computed.
        Vector3 a = Vector3.zero, b = new Vector3(2, 0, 0);
        Near(b, MathUtils.ProjectPointToLineSegment(a, b, new Vector3(3, 1, 0), out float t));
        Assert.Equal(1.5f, t);
        Near(a, MathUtils.ProjectPointToLineSegment(a, b, new Vector3(-1, 1, 0), out t));
        Assert.Equal(-0.5f, t);
        Near(new Vector3(1, 0, 0), MathUtils.ProjectPointToLineSegment(a, b, new Vector3(1, 5, 0), out t));
        Assert.Equal(1.5f, MathUtils.ProjectPointToLineSegmentAndReturnT(a, b, new Vector3(3, 1, 0)));
        Near(new Vector3(3, 0, 0), MathUtils.ProjectPointToLineSegmentWithoutClamping(a, b, new Vector3(3, 1, 0)));

        // Ignoring Y: t from X and Z only, the point still on the sloped line.
        Vector3 slope = new Vector3(2, 4, 0);
        // With Y ignored, the slope (2,4,0) has an XZ length squared of 4, so x = 1 gives t = 0.5
        // whatever the point's Y. The returned point, a + 0.5·slope, keeps the line's own height
        // of 2.
        Near(new Vector3(1, 2, 0), MathUtils.ProjectPointToLineSegmentIgnoringY(a, slope, new Vector3(1, 100, 0), out t));
        Assert.Equal(0.5f, t);
        Assert.Equal(0.5f, MathUtils.ProjectPointToLineSegmentIgnoringYAndReturnT(a, slope, new Vector3(1, -7, 0)));
        // Without clamping, x = 3 gives t = 1.5 and the point (3,6,0), past the segment's end.
        Near(new Vector3(3, 6, 0), MathUtils.ProjectPointToLineSegmentIgnoringYWithoutClamping(a, slope, new Vector3(3, 0, 0)));
    }

    [Fact]
    public void QuadraticRootsAndInterceptPoint()
    {
        // Here the roots come back smaller first. With a = 0 the linear root −c/b is given twice,
        // so 2x − 4 gives 2 and 2. All-zero coefficients give {0,0}, and a negative discriminant
        // or a nonzero constant gives null.
        Assert.Equal(new[] { 1f, 2f }, MathUtils.SolveQuadratic(1, -3, 2));
        Assert.Equal(new[] { 2f, 2f }, MathUtils.SolveQuadratic(0, 2, -4));
        Assert.Equal(new[] { 0f, 0f }, MathUtils.SolveQuadratic(0, 0, 0));
        Assert.Null(MathUtils.SolveQuadratic(1, 0, 1));
        Assert.Null(MathUtils.SolveQuadratic(0, 0, 1));

        Vector2 at;
        // The arguments act as shooter position, target position, target velocity and shot speed.
        // A target moving at (0,3) needs 100 + 9t² = 25t², so t = 2.5 and they meet at (10,7.5); a
        // still target is met where it stands.
        Assert.True(MathUtils.CalculateIntersection(Vector2.zero, new Vector2(10, 0), Vector2.zero, 5, out at));
        Assert.Equal(new Vector2(10, 0), at);
        Assert.True(MathUtils.CalculateIntersection(Vector2.zero, new Vector2(10, 0), new Vector2(0, 3), 5, out at));
        Assert.Equal(new Vector2(10, 7.5f), at);
        Assert.True(MathUtils.CalculateIntersection(Vector2.zero, new Vector2(10, 0), new Vector2(-5, 0), 5, out at));
        Assert.Equal(new Vector2(5, 0), at); // as fast as the shot: the linear case
        // A target moving away at (10,0), faster than the shot, gives roots −2/3 and −2, both
        // negative, so there is no intercept and the out value is zero.
        Assert.False(MathUtils.CalculateIntersection(Vector2.zero, new Vector2(10, 0), new Vector2(10, 0), 5, out at));
        Assert.Equal(Vector2.zero, at);

        // The 3D form solves the same way: a target at (0,0,10) moving at (3,0,0) is met at t =
        // 2.5, at (7.5,0,10).
        Assert.True(MathUtils.CalculateIntersection(Vector3.zero, new Vector3(0, 0, 10), new Vector3(3, 0, 0), 5, out Vector3 at3));
        Near(new Vector3(7.5f, 0, 10), at3);
    }

    [Fact]
    public void AnglesAndRotations()
    {
        // The sign follows the turn about the axis: from right to forward about up is −90 and the
        // reverse is +90, each checked to three decimals.
        Assert.Equal(-90f, MathUtils.AngleSigned(Vector3.right, Vector3.forward, Vector3.up), 3);
        Assert.Equal(90f, MathUtils.AngleSigned(Vector3.forward, Vector3.right, Vector3.up), 3);

        Quaternion turned = Quaternion.Euler(0, 90, 0);
        // RotateTowards turns at most the given degrees, here 30 of the 90, and a zero step leaves
        // the start unchanged.
        Assert.Equal(30f, Quaternion.Angle(Quaternion.identity, MathUtils.RotateTowards(Quaternion.identity, turned, 30)), 2);
        Assert.True(MathUtils.RotateTowards(Quaternion.identity, turned, 0) == Quaternion.identity);

        Quaternion q = Quaternion.Euler(30, 45, 10);
        // The rotation read back from a TRS matrix with a translation and unit scale must equal
        // the one put in; Quaternion == compares with a tolerance.
        Assert.True(q == MathUtils.QuaternionFromMatrix(Matrix4x4.TRS(new Vector3(1, 2, 3), q, Vector3.one)));
    }

    [Fact]
    public void SmallHelpers()
    {
        Assert.Equal(25f, MathUtils.SqrMagnitude(3, 4));
        // A negative size component comes back positive, so (−2,4,−6) gives a size of (2,4,6).
        Assert.Equal(new Vector3(2, 4, 6), MathUtils.NewBounds(Vector3.one, new Vector3(-2, 4, -6)).size);

        // No Lerp overload clamps t: 2 doubles the end and −1 mirrors it. The Color32 form
        // truncates, so 0 to 255 at 0.5 gives 127, not 128.
        Near(new Vector3(2, 4, 6), MathUtils.Lerp(Vector3.zero, new Vector3(1, 2, 3), 2)); // not clamped
        Assert.Equal(new Vector2(-1, -2), MathUtils.Lerp(Vector2.zero, new Vector2(1, 2), -1));
        Assert.Equal(7.5f, MathUtils.Lerp(5f, 10f, 0.5f));
        Color32 c = MathUtils.Lerp(new Color32(0, 200, 10, 255), new Color32(255, 100, 10, 255), 0.5f);
        Assert.Equal(new byte[] { 127, 150, 10, 255 }, new[] { c.r, c.g, c.b, c.a });

        Vector3[] maxAt = { new Vector3(3, 1, 2), new Vector3(3, 1, 5), new Vector3(1, 3, 2), new Vector3(1, 2, 5) };
        // Each vector has its largest component in a different place (x, z, y, z), so each
        // position is read.
        Assert.Equal(new[] { 3f, 5f, 3f, 5f }, maxAt.Select(MathUtils.GetMaxComponent));

        // SmoothStep clamps t, so 2 gives white, and the eased value at 0.5 stays at middle grey
        // with alpha 1.
        Assert.True(MathUtils.SmoothStep(Color.black, Color.white, 2) == Color.white);
        Assert.True(MathUtils.SmoothStep(Color.black, Color.white, 0.5f) == new Color(0.5f, 0.5f, 0.5f, 1));

        // Only two decimals are checked, which leaves room for an approximate inverse square root.
        Assert.Equal(0.5f, MathUtils.InvSqrt(4), 2);

        float v = 3;
        // With a zero time step nothing moves and the velocity stays 3; a 0.02 s step must move
        // toward 10 without passing it.
        Assert.Equal(1f, MathUtils.SmoothDamp(1, 10, ref v, 0.3f, Mathf.Infinity, 0));
        Assert.Equal(3f, v);
        float moved = MathUtils.SmoothDamp(1, 10, ref v, 0.3f, Mathf.Infinity, 0.02f);
        Assert.InRange(moved, 1.01f, 10f);
    }

    [Fact]
    public void RandomHelpers()
    {
        // A fixed seed makes the draws repeatable. RandomArrayInRange(3, 8) must be a shuffle of 3
        // to 7, with the end excluded, and an empty range gives an empty array.
        Random.InitState(7);
        Assert.Equal(Enumerable.Range(3, 5), MathUtils.RandomArrayInRange(3, 8).OrderBy(i => i));
        Assert.Empty(MathUtils.RandomArrayInRange(4, 4));
        // Over 50 draws, RandomSign must give both −1 and 1 and nothing else.
        Assert.Equal(new[] { -1f, 1f }, Enumerable.Range(0, 50).Select(_ => MathUtils.RandomSign()).Distinct().OrderBy(s => s));
    }
}
