public enum DataEvent
{
    RestoreDataRequest
}
