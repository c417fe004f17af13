public enum GlobalEvent
{
    InitComplete
}
