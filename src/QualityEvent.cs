public enum QualityEvent
{
    LowQualityEnter,
    FpsUpdate
}
