/// <summary>
/// Declares no members, so it behaves exactly as TurnThePage does.
/// </summary>
public class PageHuaWen : TurnThePage {
    
}
