/// <summary>
/// Segment kinds: None 0 or Sequence 1.
/// </summary>
public enum SegmentType 
{
    None = 0,
    Sequence,
};
