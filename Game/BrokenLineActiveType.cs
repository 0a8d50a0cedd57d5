/// <summary>
/// What a broken-line obstacle waits for at a point before its next leg (stored as an int in
/// BrokenLinePointData).
/// </summary>
public enum BrokenLineActiveType
{
    无,
    时间激活,
    怪物死光激活,
}
