/// <summary>
/// None is 0, so a default-initialized field means no window.
/// </summary>
public enum EWindowType
{
    None = 0,
    MainWindow = 2000,
    /// <summary>
    /// 登录界面
    /// </summary>
    LoginWindow = 2100,
    /// <summary>
    /// 发现
    /// </summary>
    TTWindow = 2200,
}
