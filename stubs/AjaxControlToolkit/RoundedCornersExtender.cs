// Stand-in for AjaxControlToolkit.RoundedCornersExtender and BoxCorners (AjaxControlToolkit is not served by NuGet):
// rounds the chosen corners of the target control with CSS border radii.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Corners of a box.
    /// </summary>
    [Flags]
    public enum BoxCorners
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomRight = 4,
        BottomLeft = 8,
        Top = TopLeft | TopRight
    }

    /// <summary>
    /// Rounds the corners of the control named by TargetControlID.
    /// </summary>
    public class RoundedCornersExtender : Control
    {
        public string TargetControlID { get; set; }

        public int Radius { get; set; }

        public BoxCorners Corners { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            var target = (WebControl)NamingContainer.FindControl(TargetControlID);
            string radius = Radius + "px";
            target.Style["border-top-left-radius"] = (Corners & BoxCorners.TopLeft) != 0 ? radius : "0";
            target.Style["border-top-right-radius"] = (Corners & BoxCorners.TopRight) != 0 ? radius : "0";
            target.Style["border-bottom-right-radius"] = (Corners & BoxCorners.BottomRight) != 0 ? radius : "0";
            target.Style["border-bottom-left-radius"] = (Corners & BoxCorners.BottomLeft) != 0 ? radius : "0";
        }
    }
}
