/// <summary>
/// 获取文本框内容代理
/// </summary>
public delegate void DelegateGetText();
