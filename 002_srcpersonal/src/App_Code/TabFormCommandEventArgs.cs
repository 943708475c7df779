/*
 * Carries a command name, a tab index and a build delegate as event data. The constructor sets all
 * three once, and they can only be read afterward.
 */
using System;

public class TabFormCommandEventArgs : EventArgs {
    private string _commandName;
    private int _tabIndex;
    private FormHolderBuildDelegate _buildDelegate;

    public FormHolderBuildDelegate BuildDelegate {
        get {
            return _buildDelegate;
        }
    }

    public int TabIndex {
        get {
            return _tabIndex;
        }
    }

    public string CommandName {
        get {
            return _commandName;
        }
    }

    /// <summary>
    /// There are no argument checks, so a null name or delegate is stored and returned as given.
    /// </summary>
    public TabFormCommandEventArgs(string commandName, int tabIndex, FormHolderBuildDelegate buildDelegate) {
        _commandName = commandName;
        _tabIndex = tabIndex;
        _buildDelegate = buildDelegate;
    }
}
