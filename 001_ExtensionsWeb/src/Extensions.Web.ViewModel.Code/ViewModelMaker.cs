/*
 * Serves as the base for code generators that a binding expression feeds with properties,
 * attributes and event handlers to add to generated view-model code. A subclass supplies the file
 * path and the three Add operations. The builder calls Initialize once, which resolves
 * CodeFilePath and then raises Build so subscribers can lay down empty code. After that it calls
 * the WithTry wrappers, which retry a failing Add call a bounded number of times before giving up.
 */
using System;
using System.Web.Hosting;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace Extensions.Web.ViewModel.Code
{
    public abstract class ViewModelMaker
    {
        /// <summary>
        /// Build handlers take no arguments, so they read Expression and CodeFilePath from the
        /// maker itself.
        /// </summary>
        protected delegate void OnBuildBlankCode();

        protected abstract string GetBuildCodeFilePath(string virtualPath);

        protected abstract void AddProperty(PropertyDescriptor propertyDescriptor, string argument);

        protected abstract void AddProperty(string attributeName, string argument);

        protected abstract void AddEventMethod(EventDescriptor eventDescriptor, string argument);

        protected event OnBuildBlankCode Build;

        private string _expression;

        protected string Expression
        {
            get { return _expression; }
        }

        private string _virtualPath;

        private string _codeFilePath;

        protected string CodeFilePath
        {
            get { return _codeFilePath; }
        }

        /// <summary>
        /// Only stores the raw values; CodeFilePath stays null until Initialize runs.
        /// </summary>
        public ViewModelMaker(string expression, string virtualPath)
        {
            _expression = expression;
            _virtualPath = virtualPath;
        }

        internal void Initialize()
        {
            // The path is resolved before Build fires so that handlers can already read
            // CodeFilePath.
            _codeFilePath = GetBuildCodeFilePath(_virtualPath);

            // With no subscribers nothing is raised, and the maker is still usable for the Add
            // calls.
            if (Build != null)
            {
                Build();
            }
        }


        /// <summary>
        /// Calls AddProperty up to ten times, sleeping 10 ms after every failure; after the tenth
        /// failure i reaches 0 and the last exception is rethrown with its original stack, so a
        /// persistent error costs about 100 ms before surfacing.
        /// </summary>
        internal void AddPropertyWithTry(PropertyDescriptor propertyDescriptor, string argument)
        {
            int i = 10;
            while (true)
            {
                try
                {
                    AddProperty(propertyDescriptor, argument);
                    return;
                }
                catch
                {
                    System.Threading.Thread.Sleep(10);
                    i--;
                    if (i < 1)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same ten-attempt retry for attribute bindings, which carry only a name and no
        /// property descriptor.
        /// </summary>
        internal void AddPropertyWithTry(string attributeName, string argument)
        {
            int i = 10;
            while (true)
            {
                try
                {
                    AddProperty(attributeName, argument);
                    return;
                }
                catch
                {
                    System.Threading.Thread.Sleep(10);
                    i--;
                    if (i<1)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same ten-attempt retry for event bindings.
        /// </summary>
        internal void AddEventMethodWithTry(EventDescriptor eventDescriptor, string argument)
        {
            int i = 10;
            while (true)
            {
                try
                {
                    AddEventMethod(eventDescriptor, argument);
                    return;
                }
                catch
                {
                    System.Threading.Thread.Sleep(10);
                    i--;
                    if (i < 1)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Lets subclasses write type names in the same namespace-qualified generic form that the
        /// emitted binding calls use.
        /// </summary>
        protected static string TypeGenericNameHandle(Type type)
        {
            return MemberUtility.TypeGenericNameHandle(type);
        }
    }
}
