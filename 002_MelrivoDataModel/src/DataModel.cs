namespace Melrivo.DataModel
{
    public enum PublishStateType
    {
        Dev,
        Test,
        Pub,
        Disable
    }

    #region >>>>>>>>>>>>> ENUM TERMINATION dont sert pas en l'état.
    public enum ExeApplicationTermination
    {
        NotSet, //initial state
        Normal, //user has been reached the end of the application.
        Abort, //user is quitting the application via those Quit button.
        Error, //an error has appened when launching the U.I or when the U.I is losing it S.D
        Pause //user is pausing the application.
    }
    #endregion <<<<<<<<<<<<<<<<<<<< ENUM TERMINATION

    /// <summary>
    /// Order matters wherever these values are stored as numbers; add new members at the end.
    /// </summary>
    public enum ComponentType { Label, TextBox, Combobox, RadioButton }

    /// <summary>
    /// Manage if UIShell has to display the sceen with Next or "Prev/Revise" button
    /// During our non-english dev : (ScreenChainType => Cmd)
    /// </summary>
    public enum ScreenChainCmdType
    {
        /// <summary>
        /// Commands a screen offers; a new ScreenChainCmdModel defaults to Next.
        /// </summary>
        End,
        Next,
        Prev,
        Abort,
        Pause,
        Goto
    }

    public enum DataType
    {
        DataTable,
        DataInt, 
        DataString
    }

    public enum UIVertAlignement { Top, Bottom, Center, Stretch }

    public enum UIHorAlignement { Left, Right, Center, Stretch }

    public enum UIOrientation { Horizontal, Vertical }

    public enum ErrorLevel { Warning, Error, FatalError }

    public enum UserOrSystem { User, System }

    /// <summary>
    /// NotDefined is the default, so a new readiness result reads as not yet checked.
    /// </summary>
    public enum RunConsistencyApplicationRevState
    {
       NotDefined,
       Correct,
       Wrong
    }

    /// <summary>
    /// Error is 0, the default, so an unset level reads as Error.
    /// </summary>
    public enum RunConsistencyLevel
    {
        Error,
        Warning,
        Ok
    }

    /// <summary>
    /// Level OK, Warning, Error which can indicate to the user how correct (one at least) or wrong (at least one of those he/she will have to correct before "Run" mode is accepted by implentation) 
    /// 
    /// </summary>
    public enum RunConsistencyCode
    {
        /// <summary>
        /// Readiness checks done before a revision may run.
        /// </summary>
        AnyScreenInApplicationRev,
        Screen_Should_Have_ScreenChain,
        Screen_Should_Have_OneStep_AtLeast,

        FirstScreen_ShouldNot_Have_ScreenChain_Cmd_Prev,
        FirstScreen_Should_Have_ScreenChain_Cmd_Next,
        LastScreen_ShouldNot_Have_ScreenChain_Cmd_Next,
        LastScreen_Should_Have_ScreenChain_Cmd_End_Or_Goto,

        Step_Should_Have_OneComponent_AtLeast
    }
    public enum ItemScopeEdition
    {
        Project,
        Application,
        ApplicationRev,
        Screen,
        Step,
        Component
    }

    /// <summary>
    /// Scopes at run time; Screen and Step set their own defaults from it.
    /// </summary>
    public enum ItemScopeRunning
    {
        Application,
        ApplicationRev,
        Screen,
        Step,
        Component
    }


    /// <summary>
    /// Init is the default value.
    /// </summary>
    public enum SearchState
    {
        Init,
        Done
    }

    /// <summary>
    /// For UIComponent tied to data.
    /// </summary>
    public enum SearchType
    {
        TextCodeUse,
        DataUse
    }

    public enum ScreenItemType
    {
        Steps, ScreenChain, ScreenTitle, ScreenSummary
    }
}
