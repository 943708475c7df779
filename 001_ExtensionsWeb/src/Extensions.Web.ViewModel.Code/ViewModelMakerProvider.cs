/*
 * Finds, once per process, the first ViewModelMakerProvider subclass in the configured application
 * assembly and creates a new instance of it per request, giving applications a second source of
 * makers beside the built-in one.
 */
using System;
using System.Reflection;
namespace Extensions.Web.ViewModel.Code
{
    public abstract class ViewModelMakerProvider
    {
        public abstract bool IsEnabledViewModelMakerPath(string virtualPath);

        public abstract ViewModelMaker GetViewModelMaker(string expression, string virtualPath);
    }

    static class ViewModelMakerUtility
    {
        /// <summary>
        /// This stays null when loading fails or no subclass exists, and then no provider is ever
        /// returned.
        /// </summary>
        static Type viewModelMakerType = null;

        static bool called = false;

        /// <summary>
        /// Any load or reflection error is swallowed; the first match in GetTypes order wins.
        /// </summary>
        static void Initialize()
        {
            try
            {
                Assembly assem = Assembly.Load(CachePage.ExtensionsConfigSection.AppAssembly);
                foreach (Type type in assem.GetTypes())
                {
                    if (type.IsSubclassOf(typeof(ViewModelMakerProvider)))
                    {
                        viewModelMakerType = type;
                        break;
                    }
                }
            }
            catch
            {

            }
        }

        public static ViewModelMakerProvider GetViewModelMakerProvider()
        {
            if(!called)
            {
                Initialize();
                // Set even after a failed attempt, so the scan never repeats.
                called = true;
            }

            if(viewModelMakerType == null)
            {
                return null;
            }

            // The found type needs a public parameterless constructor.
            return (ViewModelMakerProvider)Activator.CreateInstance(viewModelMakerType);
        }
    }
}
