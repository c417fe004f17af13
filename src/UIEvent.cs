public enum UIEvent
{
    TweenContainerUpdateRequest
}
