/*
 * Callback type that receives a holder for building one tab and its form.
 */
using System.Web;

public delegate void FormHolderBuildDelegate(ITabFormBuildHolder build);
