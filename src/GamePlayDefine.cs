using LOCALIZATION;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

// gameplay 需要用到的一些配置、枚举
public interface IActive
{
    void OnActive();
}

public interface IStart
{
    void OnStart();
}

public interface IUpdate
{
    void OnUpdate(float deltatime);
}

public interface ILaterUpdate
{
    void OnLaterUpdate(float deltatime);
}

public interface IFixedUpdate
{
    void OnFixedUpdate(float fixedtime);
}

public interface IOnGUI
{
    void OnGUI();
}

/// <summary>
/// 窗口构造类型
/// </summary>
public enum EWindowGenType 
{
    //UI窗体
    UI,
    //本地窗体
    Local,
    //世界空间窗体
    World,
}

/// <summary>
/// 界面状态
/// </summary>
public enum PageState
{
    //打图
    daTu,
    //打图样品
    daTuYangPin,
    //打样检
    daYangJian,
    //对比
    duiBi,
    //设置
    sheZhi,
    //灵域
    LingYu,
    //测试
    nullState,
}

/// <summary>
/// 颜色样本diff图对比
/// </summary>
public enum colorType
{
    /// <summary>
    /// Values are implicit, so classic is 0 and the default; inserting a member renumbers those
    /// after it.
    /// </summary>
    classic,
    pop,
    nullType
}

/// <summary>
/// 资源ID定义枚举
/// 用于统一管理游戏中各类资源的唯一标识符
/// 通过枚举值可快速定位和获取对应的配置文件、动态精灵图集等资源
/// </summary>
public enum ResourceID
{
    /// <summary>
    /// None is 0, so a default ResourceID names no resource; atlas IDs sit at 100001 and config IDs
    /// from 200000.
    /// </summary>
    None = 0,
    /// <summary>
    /// 动态图片半系图集资源ID
    /// 对应DynamicSpriteAtlas.prefab
    /// </summary>
    DynamicSpriteAtlas = 100001,
    /// <summary>
    /// 操作配置资源ID
    /// 对应OpertorConfig.cs
    /// </summary>
    OperatorCfg = 200000,
    /// <summary>
    /// 积分配置资源ID
    /// 对应PointsConfig.cs
    /// </summary>
    PointsCfg = 200001,
}

/// <summary>
/// 窗口已经在打开列表的状态
/// </summary>
public enum WindowExistType
{
    /// <summary>
    /// None is 0, the value an unset field holds.
    /// </summary>
    None,
    InOpen,
    InClose
}
