/*
 * Creates and extends a C# source file under App_Code/ViewModel/Base that holds an abstract base
 * class for a view. GetBuildCodeFilePath turns the view's virtual path into a class name and file
 * path. When that file is missing or older than the view, it queues a blank class onto Build. The
 * Add methods then reopen the file at CodeFilePath, cut off its closing braces, and append a
 * virtual event handler or a ViewState-backed property named by Expression before writing the
 * braces back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.ComponentModel;

namespace Extensions.Web.ViewModel.Code
{
    public class DefaultViewModelMaker : ViewModelMaker
    {
        public DefaultViewModelMaker(string expression,string virtualPath) : base(expression,virtualPath) { }

		protected override string GetBuildCodeFilePath(string virtualPath)
		{
            #region 实现代码：自动构建 View 基类

            // Example: "/Views/Home/Index.ascx" becomes "_Views_Home_Index.ascx", then
            // "_Views_Home_Index", then "Views_Home_Index". The path must contain a dot, or Remove
            // receives -1 and throws.
            string className = virtualPath;
			className = className.Replace("/", "_");
			className = className.Remove(className.LastIndexOf("."));
			className = className.TrimStart(new char[] { '_' });

			string fileName = className + ".cs";
            // Creating the directory here lets the deferred File.WriteAllText in BuildBlankCode
            // succeed.
            string path = HttpRuntime.AppDomainAppPath.Replace("\\", "/") + "App_Code/ViewModel/Base/";
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			path = path + fileName;
			if (!File.Exists(path))
			{
                // Generation is deferred: the lambda captures path and className and runs only
                // when Build is raised.
                Build += () => BuildBlankCode(path, className);
			}
			else
			{
                string sourcePath = HttpRuntime.AppDomainAppPath.Replace("\\", "/") + virtualPath;
                // A view edited after the generated file was written forces regeneration. Deleting
                // the file discards every member appended earlier. The read-only flag is cleared
                // first because File.Delete fails on read-only files.
                if (File.GetLastWriteTime(sourcePath) > File.GetLastWriteTime(path)) {
                    this.RidFileReadOnly(path);
                    File.Delete(path);

                    Build += () => BuildBlankCode(path, className);
                }
            }

			return path;
			#endregion
		}

		/// <summary>
		/// The generated text ends with the class's closing brace line, the namespace's closing
		/// brace and a trailing newline, and the Add methods rely on exactly this tail.
		/// </summary>
		protected virtual void BuildBlankCode(string file, string className)
		{

			StringBuilder cs = new StringBuilder();
			cs.AppendLine("using System;");
			cs.AppendLine("using System.Collections.Generic;");
			cs.AppendLine("using System.Linq;");
			cs.AppendLine("using System.Web;");
			cs.AppendLine("using System.Web.UI;");
			cs.AppendLine("using System.Web.UI.WebControls;");
			cs.AppendLine();
			cs.AppendLine("namespace ViewModel.Base");
			cs.AppendLine("{");
			cs.AppendLine(1, "public abstract class " + className + " : Extensions.Web.UI.UserControl");
			cs.AppendLine(1, "{");
			cs.AppendLine(1, "}");
			cs.AppendLine("}");
			File.WriteAllText(file, cs.ToString());
		}

        /// <summary>
        /// A null or empty path falls back to CodeFilePath.
        /// </summary>
        protected void RidFileReadOnly(string path = null) {
            FileInfo file = new FileInfo(string.IsNullOrEmpty(path) ? CodeFilePath : path);
            if (file.IsReadOnly)
            {
                file.IsReadOnly = false;
            }
        }


        /// <summary>
        /// The argument is ignored.
        /// </summary>
        protected override void AddEventMethod(EventDescriptor eventDescriptor, string argument) {
            this.AddEventMethod(eventDescriptor);
        }
        protected virtual void AddEventMethod(EventDescriptor eventDescriptor)
        {
            this.RidFileReadOnly(null);

            string cs = File.ReadAllText(CodeFilePath);
            // The duplicate check is a plain text search for a space, Expression and "(", so a
            // matching call anywhere in the file also suppresses the new method.
            if (!cs.Contains(" " + Expression + "("))
            {
                // These three cuts remove the trailing newline, the namespace brace line and the
                // class brace line, so the text ends at the last member. They rely on CRLF line
                // endings, and LastIndexOf returning -1 would throw.
                cs = cs.Remove(cs.LastIndexOf("\r\n"));
                cs = cs.Remove(cs.LastIndexOf("\r\n"));
                cs = cs.Remove(cs.LastIndexOf("\r\n"));

                StringBuilder code = new StringBuilder(cs);
                code.AppendLine();

                // The stub's signature comes from the delegate's Invoke method. For EventHandler
                // that is a void method taking sender and e.
                EventInfo eventInfo = eventDescriptor.ComponentType.GetEvent(eventDescriptor.Name);
                MethodInfo delegateInfo = eventInfo.EventHandlerType.GetMethod("Invoke");
                string returnType = delegateInfo.ReturnType == typeof(void) ? "void" : TypeGenericNameHandle(delegateInfo.ReturnType);
                string parameterString = "";
                foreach (ParameterInfo parameter in delegateInfo.GetParameters())
                {
                    parameterString += TypeGenericNameHandle(parameter.ParameterType) + " " + parameter.Name + ", ";
                }
                // TrimEnd strips trailing commas and spaces, so an Invoke with no parameters gives
                // an empty list.
                parameterString = parameterString.TrimEnd(", ".ToCharArray());
                code.AppendLine(2, "public virtual " + returnType + " " + Expression + "(" + parameterString + ")");
                code.AppendLine(2, "{");
                // A non-void handler needs a return statement to compile, so the stub returns the
                // type's default.
                if (delegateInfo.ReturnType == typeof(void))
                {
                    code.AppendLine();
                }
                else
                {
                    code.AppendLine(3, "return default(" + TypeGenericNameHandle(delegateInfo.ReturnType) + ");");
                }
                code.AppendLine(2, "}");
                code.AppendLine(1, "}");
                code.AppendLine("}");
                File.WriteAllText(CodeFilePath, code.ToString());
            }
        }

        protected override void AddProperty(PropertyDescriptor propertyDescriptor, string argument) {
            this.AddProperty(propertyDescriptor);
        }
        protected virtual void AddProperty(PropertyDescriptor propertyDescriptor)
        {
            this.RidFileReadOnly(null);

            string cs = File.ReadAllText(CodeFilePath);
			// Duplicates are detected by the ViewState key text rather than by the property
			// declaration.
			if (!cs.Contains("ViewState[\"" + Expression + "\"]"))
			{
				cs = cs.Remove(cs.LastIndexOf("\r\n"));
				cs = cs.Remove(cs.LastIndexOf("\r\n"));
				cs = cs.Remove(cs.LastIndexOf("\r\n"));

				StringBuilder code = new StringBuilder(cs);
				code.AppendLine();
				code.AppendLine(2, "public virtual " + TypeGenericNameHandle(propertyDescriptor.PropertyType) + " " + Expression);
				code.AppendLine(2, "{");
				code.AppendLine(3, "get");
				code.AppendLine(3, "{");
				// When the key is absent, the getter returns default instead of casting null,
				// which would throw for value types.
				code.AppendLine(4, "return (ViewState[\"" + Expression + "\"] != null) ? (" + TypeGenericNameHandle(propertyDescriptor.PropertyType) + ")ViewState[\"" + Expression + "\"] : default(" + TypeGenericNameHandle(propertyDescriptor.PropertyType) + ");");
				code.AppendLine(3, "}");
				code.AppendLine(3, "set");
				code.AppendLine(3, "{");
				code.AppendLine(4, "ViewState[\"" + Expression + "\"] = value;");
				code.AppendLine(3, "}");
				code.AppendLine(2, "}");
				code.AppendLine(1, "}");
				code.AppendLine("}");
				File.WriteAllText(CodeFilePath, code.ToString());
			}
        }

        protected override void AddProperty(string attributeName, string argument)
        {
            this.AddProperty(attributeName);
        }

        /// <summary>
        /// The property is always typed System.String. Its name comes from Expression, and
        /// attributeName is not used in the generated code.
        /// </summary>
        protected virtual void AddProperty(string attributeName)
        {
            this.RidFileReadOnly(null);

            string cs = File.ReadAllText(CodeFilePath);
            if (!cs.Contains("ViewState[\"" + Expression + "\"]"))
            {
                cs = cs.Remove(cs.LastIndexOf("\r\n"));
                cs = cs.Remove(cs.LastIndexOf("\r\n"));
                cs = cs.Remove(cs.LastIndexOf("\r\n"));

                StringBuilder code = new StringBuilder(cs);
                code.AppendLine();
                code.AppendLine(2, "public virtual System.String " + Expression);
                code.AppendLine(2, "{");
                code.AppendLine(3, "get");
                code.AppendLine(3, "{");
                code.AppendLine(4, "return (ViewState[\"" + Expression + "\"] != null) ? (System.String)ViewState[\"" + Expression + "\"] : default(System.String);");
                code.AppendLine(3, "}");
                code.AppendLine(3, "set");
                code.AppendLine(3, "{");
                code.AppendLine(4, "ViewState[\"" + Expression + "\"] = value;");
                code.AppendLine(3, "}");
                code.AppendLine(2, "}");
                code.AppendLine(1, "}");
                code.AppendLine("}");
                File.WriteAllText(CodeFilePath, code.ToString());
            }
        }
    }
}
