/*
 * Holds one tab's index, its tab and form placeholders, and whether that tab is selected. The
 * constructor sets all of these once, and only the update flag can change afterward.
 */
using System.Web.UI.WebControls;

public class TabFormBuildHolder : ITabFormBuildHolder {

    private PlaceHolder _tabControl;
    private PlaceHolder _formControl;
    private int _tabIndex;
    private bool _isSelected, _update;

    public PlaceHolder TabControl {
        get {
            return _tabControl;
        }
    }

    public PlaceHolder FormControl {
        get {
            return _formControl;
        }
    }

    public int TabIndex {
        get {
            return _tabIndex;
        }
    }

    public bool IsSelected {
        get {
            return _isSelected;
        }
    }

    /// <summary>
    /// The getter returns true only for a selected tab whose flag is still set; setting true on an
    /// unselected tab still reads false.
    /// </summary>
    public bool Update {
        get {
            return _isSelected && _update;
        }
        set {
            _update = value;
        }
    }

    public TabFormBuildHolder(int tabIndex, PlaceHolder tabControl, PlaceHolder formControl, bool isSelected) {
        _tabControl = tabControl;
        _formControl = formControl;
        _tabIndex = tabIndex;
        _isSelected = isSelected;
        // The flag starts as true, so a selected tab reports Update until it is set to false.
        _update = true;
    }
}
