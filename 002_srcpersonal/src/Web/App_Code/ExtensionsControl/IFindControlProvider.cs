using System.Web.UI;

/// <summary>
/// 控制項尋找時，以其他控制項代替本身的 Parent 與 NamingContainer (TabForm 的容器)。
/// </summary>
public interface IFindControlProvider
{
    Control Parent { get; }

    Control NamingContainer { get; }
}
