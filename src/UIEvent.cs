using System;

/// <summary>
/// Events that one view raises and others answer.
/// </summary>
public static class UIEvent
{
    /// <summary>
    /// 对比 was cancelled
    /// </summary>
    public static Action ContrastInit;
    /// <summary>
    /// A favourite changed in the detail panel
    /// </summary>
    public static Action JudgeCollection;
    /// <summary>
    /// Every tree label goes back to blue
    /// </summary>
    public static Action SetTextColor;
    /// <summary>
    /// The tree is built: the panels wake and the first section opens
    /// </summary>
    public static Action ShowFirstData;
}
