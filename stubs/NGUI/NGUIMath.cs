// Stand-in for the NGUI plug-in: its math helpers.
public static class NGUIMath
{
    public static float Lerp(float from, float to, float factor)
    {
        return from + (to - from) * factor;
    }
}
