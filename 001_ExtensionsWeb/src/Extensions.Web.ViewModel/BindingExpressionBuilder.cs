/*
 * Turns a "Binding" expression on a control attribute into a code snippet that the compiled page
 * runs, and can also ask view-model makers to extend generated code with the bound member.
 * GetCodeExpression uses MemberUtility's cached descriptors to decide whether the attribute names
 * a property, an event or a plain attribute. Each case feeds the matching maker method and emits a
 * call to PropertyBinding, EventBinding or AttributeBinding on the page. Makers come lazily from
 * GetViewModelMakerList: the default maker when the page path qualifies, then one from the
 * optional application provider.
 */
using Extensions.Web.ViewModel.Code;
using System;
using System.Reflection;
using System.CodeDom;
using System.ComponentModel;
using System.Web;
using System.Web.Compilation;
using System.Web.UI;
using ASP = System.Web.UI;
using System.Collections.Generic;

namespace Extensions.Web.ViewModel
{
    [ExpressionEditor(typeof(Design.BindingExpressionEditor))]
    public class BindingExpressionBuilder : ExpressionBuilder
    {
        /// <summary>
        /// Only this prefix is accepted; any other prefix routed to this builder throws.
        /// </summary>
        private static readonly string prefix = "Binding";

        private static readonly TypeFilter attributeTypeFilter = new TypeFilter(IAttributeAccessorFilter);


        /// <summary>
        /// Compares by full type name text rather than by Type identity, so any interface whose
        /// name matches IAttributeAccessor's is accepted.
        /// </summary>
        private static bool IAttributeAccessorFilter(Type typeObj, object criteriaObj)
        {
            return typeObj.ToString() == typeof(IAttributeAccessor).ToString();
        }

        /// <summary>
        /// 実体評価時にデザイナから呼び出されます。
        /// コードを作成して返します
        /// </summary>
        /// <param name="entry">登録情報がはいっています</param>
        /// <param name="parsedData">呼び出し情報がはいっています</param>
        /// <param name="context">コンパイル情報が入っています</param>
        /// <returns>コード実体</returns>
        public sealed override CodeExpression GetCodeExpression(BoundPropertyEntry entry, object parsedData, ExpressionBuilderContext context)
        {
            if (entry.ExpressionPrefix != prefix)
            {
                throw new Exception("Extensions.ViewModel: ExpressionPrefix is \"Binding\" only.");
            }
            // The array is non-empty when the control type implements IAttributeAccessor, that is,
            // when it accepts arbitrary attributes.
            MemberInfo[] controlTrait = entry.ControlType.FindInterfaces(attributeTypeFilter, null);
            //AttributeBindingになる場合はプロパティの方はnullにしておく
            bool isAttributeBindingMethod = controlTrait.Length >0;
            if (isAttributeBindingMethod)
            {
                entry.Type = null;
            }

            // The trimmed text is parsed into the maker expression, its argument and a flag saying
            // whether makers should run.
            ExpressionArgs arg = new ExpressionArgs(entry.Expression.Trim());

            // The property match is tried first, so a name that is both a property and an
            // attribute binds as a property.
            PropertyDescriptor ep = MemberUtility.GetEntryPropertyDescriptor(entry);

            if (ep != null)
            {
                //プロパティなどの処理
                if (arg.IsBuildViewModelBase)
                {
                    foreach (ViewModelMaker viewModelMaker in GetViewModelMakerList(arg.Expression, context.VirtualPath))
                    {
                        viewModelMaker.AddPropertyWithTry(ep, arg.Argument);
                    }
                }
                // For a TextBox Text binding this emits
                // this.PropertyBinding<System.String>(@__ctrl,
                // typeof(System.Web.UI.WebControls.TextBox), "Text", "…"), with the trimmed
                // expression's double quotes escaped as \" so it stays a valid C# string literal.
                return new CodeSnippetExpression(
                        "this.PropertyBinding<" + MemberUtility.TypeGenericNameHandle(entry.PropertyInfo.PropertyType) + ">"
                        + "(@__ctrl, typeof(" + MemberUtility.TypeGenericNameHandle(entry.ControlType) + "), \"" + ep.Name + "\", \"" + entry.Expression.Trim().Replace("\"", "\\\"") + "\")");
            }
            else
            {
                // The event search compares the attribute name with "On" plus the event name, so
                // OnClick finds Click.
                EventDescriptor ed = MemberUtility.GetEntryEventDescriptor(entry);

                if (ed != null)
                {
                    //イベントの処理
                    if (!isAttributeBindingMethod)
                    {
                        // Events bind only on controls that accept attributes; otherwise code
                        // generation stops with this exception.
                        throw new Exception("Extensions.ViewModel: '"+entry.ControlID+"' ControlType need derived IAttributeAccessor.");
                    }
                    if (arg.IsBuildViewModelBase)
                    {
                        foreach (ViewModelMaker viewModelMaker in GetViewModelMakerList(arg.Expression, context.VirtualPath))
                        {
                            viewModelMaker.AddEventMethodWithTry(ed, arg.Argument);
                        }
                    }
                    return new CodeSnippetExpression(
                            "this.EventBinding(@__ctrl, typeof(" + MemberUtility.TypeGenericNameHandle(entry.ControlType) + "), \"" + ed.Name + "\", \"" + entry.Expression.Trim().Replace("\"", "\\\"") + "\")");
                }
                else
                {
                    //それ以外（属性）の処理
                    if (arg.IsBuildViewModelBase)
                    {
                        foreach (ViewModelMaker viewModelMaker in GetViewModelMakerList(arg.Expression, context.VirtualPath))
                        {
                            viewModelMaker.AddPropertyWithTry(entry.Name, arg.Argument);
                        }
                    }
                    // Falls back to string when the entry has no PropertyInfo, and lower-cases the
                    // name, so Title and title both bind "title".
                    return new CodeSnippetExpression(
                            "this.AttributeBinding<" + MemberUtility.TypeGenericNameHandle((entry.PropertyInfo != null) ? entry.PropertyInfo.PropertyType : typeof(string)) + ">"
                            + "(@__ctrl, typeof(" + MemberUtility.TypeGenericNameHandle(entry.ControlType) + "), \"" + entry.Name.ToLower() + "\", \"" + entry.Expression.Trim().Replace("\"", "\\\"") + "\")");
                }
            }
        }

        /// <summary>
        /// Strips the application root before building the default maker; for example, root "/Shop"
        /// and page "/Shop/Admin/Edit.aspx" give "/Admin/Edit.aspx". The path must be at least as
        /// long as the root.
        /// </summary>
        protected virtual ViewModelMaker GetViewModelMaker(string expression, string virtualPath)
        {
            virtualPath = virtualPath.Substring(HttpRuntime.AppDomainAppVirtualPath.Length);
            return new DefaultViewModelMaker(expression, virtualPath);
        }

        /// <summary>
        /// Returns true when the root-relative path, with leading slashes ignored on both sides,
        /// begins with any configured entry. Because this is a plain prefix test, entry "admin"
        /// matches "/admin/Edit.aspx" and also "/admin2/Page.aspx".
        /// </summary>
        protected virtual bool IsEnabledViewModelMakerPath(string virtualPath)
        {
            virtualPath = virtualPath.Substring(HttpRuntime.AppDomainAppVirtualPath.Length);
            foreach (string path in CachePage.ExtensionsConfigSection.GetCachePageDisabledViewModelMakerPath())
            {
                if (virtualPath.TrimStart(new char[] { '/' }).StartsWith(path.TrimStart(new char[] { '/' })))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Nothing runs until the caller enumerates, and each maker is initialized just before it
        /// is yielded, so callers always receive makers with CodeFilePath set. Both checks get the
        /// full virtual path, and the default overrides strip the root themselves. The sequence
        /// yields zero, one or two makers, default first.
        /// </summary>
        private IEnumerable<ViewModelMaker> GetViewModelMakerList(string expression, string virtualPath)
        {
            if (IsEnabledViewModelMakerPath(virtualPath))
            {
                //enumration type1
                ViewModelMaker t = GetViewModelMaker(expression,virtualPath);
                t.Initialize();
                yield return t;
            }

            // The provider is consulted even when the default maker was skipped.
            ViewModelMakerProvider provider = ViewModelMakerUtility.GetViewModelMakerProvider();

            if ((provider != null) && provider.IsEnabledViewModelMakerPath(virtualPath))
            {
                //enumration type2
                ViewModelMaker t = provider.GetViewModelMaker(expression,virtualPath);
                t.Initialize();
                yield return t;
            }
        }
    }
}
