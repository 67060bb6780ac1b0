/*
 * Runs PrirevelEditorCore's create, move, change and remove jobs, some on both LiteDB and InMemory
 * stores through Theory data. Each test then reads the entities back through BinMgr, EditMgr or
 * ModelsMgr to see what was saved. NewAppWorld and NewScreen build the shared start: a world
 * without the sample, one application with its first revision, and screens on the default screen
 * model. A refused call is checked through the Code of the ErrorEditor it returns, compared with a
 * SystemTextCode name.
 */
using System.Linq;
using Melrivo.DataModel;
using Melrivo.DataModel.Edit;
using Melrivo.Editor.Core;
using Xunit;
using static Melrivo.DataModel.DataModelDef;

namespace Melrivo.Tests
{
    /// <summary>
    /// The editor's jobs through PrirevelEditorCore, read back from the store as the editor's
    /// next view does.
    /// </summary>
    public class EditorCoreTests
    {
        /// <summary>
        /// Creates App1 through the core, then reloads the Application and its revision by the ids
        /// of the edit objects. Callers therefore work on the stored copies, not on the edit
        /// objects.
        /// </summary>
        private static SampleWorld NewAppWorld(string kind, out Application app, out ApplicationRev appRev)
        {
            var w = new SampleWorld(RepoFixture.New(kind), withSample: false);
            Assert.True(w.Core.CreateEditApplicationByName("App1", out EditApplication editApp, out EditApplicationRev editAppRev, out _));
            app = w.Repo.BinMgr.FindApplicationById(editApp.ApplicationId);
            appRev = w.Repo.BinMgr.FindApplicationRevById(editAppRev.ApplicationRevId);
            return w;
        }

        private static Screen NewScreen(SampleWorld w, Application app, ApplicationRev appRev, string name)
        {
            // Asserts success at once, so a failed creation stops the test before any later step
            // gets a null screen.
            Assert.True(w.Core.CreateScreenByName(app, appRev, w.Core.GetDefaultScreenModel(), name, out Screen screen, out _, out _));
            return screen;
        }

        [Theory]
        [InlineData("LiteDB")]
        [InlineData("InMemory")]
        public void Application_is_created_refused_and_removed(string kind)
        {
            var w = new SampleWorld(RepoFixture.New(kind), withSample: false);
            ErrorEditor error;
            // A new core with no project set refuses the job with ErrProjectMissing, while w.Core
            // already has the world's project.
            Assert.False(new PrirevelEditorCore(w.Repo).CreateEditApplicationByName("App1", out _, out _, out error));
            Assert.Equal(SystemTextCode.ErrProjectMissing.ToString(), error.Code);
            // A name of only whitespace is refused.
            Assert.False(w.Core.CreateEditApplicationByName(" ", out _, out _, out error));
            Assert.Equal(SystemTextCode.ErrApplicationNameIsNullOrWhiteSpace.ToString(), error.Code);

            Assert.True(w.Core.CreateEditApplicationByName("App1", out EditApplication editApp, out _, out _));
            // A second App1 in the same project is refused, and the first creation gave its
            // revision number 1.
            Assert.False(w.Core.CreateEditApplicationByName("App1", out _, out _, out error));
            Assert.Equal(SystemTextCode.ErrApplicationNameIsAlreadyUsed.ToString(), error.Code);
            var app = w.Repo.BinMgr.GetListApplication().Single();
            Assert.Equal(1, w.Repo.BinMgr.GetLastApplicationRev(app).RevNum);

            var appRev = w.Repo.BinMgr.GetLastApplicationRev(app);
            // One remove clears the application, its revision and its edit entry, and the next
            // three asserts check each of them.
            Assert.True(w.Core.RemoveEditApplication(editApp));
            Assert.Empty(w.Repo.BinMgr.GetListApplication());
            Assert.Null(w.Repo.BinMgr.FindApplicationRevById(appRev.Id));
            Assert.Empty(w.Repo.EditMgr.GetListEditApplication(w.Project));

            // A name is looked up in the current project only.
            Assert.True(w.Core.CreateEditApplicationByName("App1", out editApp, out _, out _));
            // A second project, saved and made current, can hold its own App1. The two lookups
            // that follow return different entries, one per project.
            var other = new Project { Name = "Other" };
            w.Repo.EditMgr.SaveProject(other);
            w.Core.SetProject(other);
            Assert.True(w.Core.CreateEditApplicationByName("App1", out EditApplication otherApp, out _, out _));
            Assert.Equal(otherApp.Id, w.Repo.EditMgr.FindEditApplicationByName(other, "App1").Id);
            Assert.Equal(editApp.Id, w.Repo.EditMgr.FindEditApplicationByName(w.Project, "App1").Id);
        }

        [Fact]
        public void Screens_are_created_chained_moved_and_removed()
        {
            var w = NewAppWorld("LiteDB", out var app, out var appRev);
            var s1 = NewScreen(w, app, appRev, "s1");
            var s2 = NewScreen(w, app, appRev, "s2");
            var s3 = NewScreen(w, app, appRev, "s3");
            // S1 collides with s1, so the duplicate check ignores case.
            Assert.False(w.Core.CreateScreenByName(app, appRev, w.Core.GetDefaultScreenModel(), "S1", out _, out _, out ErrorEditor error));
            Assert.Equal(SystemTextCode.ErrScreenNameIsAlreadyUsed.ToString(), error.Code);

            // The default chain model gives the commands Prev, Next and Abort, in that order.
            Assert.True(w.Core.CreateScreenChainForScreen(s1, w.Core.GetDefaultScreenChainModel()));
            Assert.Equal(new[] { ScreenChainCmdType.Prev, ScreenChainCmdType.Next, ScreenChainCmdType.Abort },
                w.Repo.BinMgr.FindScreenById(s1.Id).ScreenChain.ListScreenChainCmd.Select(c => c.ScreenChainCmdType));

            // s1 was added first, so moving it up is refused, and moving it down swaps it with s2.
            var sia1 = appRev.ListScreenInAppRev.Single(s => s.ScreenId == s1.Id);
            Assert.False(w.Core.MoveUpScreenInApplicationRev(appRev, sia1, s1));
            Assert.True(w.Core.MoveDownScreenInApplicationRev(appRev, sia1, s1));
            var sia2 = appRev.ListScreenInAppRev.Single(s => s.ScreenId == s2.Id);
            // The order is now s2=0, s1=1, s3=2. Removing s2 deletes the screen and renumbers the
            // rest to s1=0 and s3=1, as the next asserts read back.
            Assert.True(w.Core.RemoveScreenFromApplicationRev(app, appRev, sia2));

            var stored = w.Repo.BinMgr.FindApplicationRevById(appRev.Id);
            Assert.Equal(new[] { s1.Id, s3.Id }, stored.ListScreenInAppRev.OrderBy(s => s.Order).Select(s => s.ScreenId));
            Assert.Equal(new[] { 0, 1 }, stored.ListScreenInAppRev.Select(s => s.Order).OrderBy(o => o));
            Assert.Null(w.Repo.BinMgr.FindScreenById(s2.Id));
        }

        [Theory]
        [InlineData("LiteDB")]
        [InlineData("InMemory")]
        public void Steps_are_created_with_a_model_moved_remodelled_and_removed(string kind)
        {
            var w = NewAppWorld(kind, out var app, out var appRev);
            var screen = NewScreen(w, app, appRev, "s1");
            // A new step takes the default step model, and its container is a UIStackPanel.
            Assert.True(w.Core.CreateStepByName(app, screen, "st1", out Step st1, out StepInScreen sis1, out _));
            Assert.True(w.Core.CreateStepByName(app, screen, "st2", out Step st2, out _, out _));
            // ST2 collides with st2, so the step name check ignores case too.
            Assert.False(w.Core.CreateStepByName(app, screen, "ST2", out _, out _, out ErrorEditor error));
            Assert.Equal(SystemTextCode.ErrStepNameIsAlreadyUsed.ToString(), error.Code);
            var stored = w.Repo.BinMgr.FindStepById(st1.Id);
            Assert.Equal(w.Core.GetDefaultStepModel().Id, stored.StepModelId);
            Assert.IsType<UIStackPanel>(stored.UIContainer);

            // st1 moves below st2, so reading by Order gives st2 then st1.
            Assert.True(w.Core.MoveDownStepInScreen(screen, sis1, st1));
            Assert.Equal(new[] { st2.Id, st1.Id }, w.Repo.BinMgr.FindScreenById(screen.Id).ListStepInScreen.OrderBy(s => s.Order).Select(s => s.StepId));

            var grid = w.Repo.ModelsMgr.FindStepModelByName(StepModelType.BuiltIn_2Col_Left_SmallRight.ToString());
            // Changing to the two-column model rebuilds the container as a UIGrid2Col1Line.
            Assert.True(w.Core.ChangeStepModel(st1, grid, out _));
            Assert.IsType<UIGrid2Col1Line>(w.Repo.BinMgr.FindStepById(st1.Id).UIContainer);

            // Removing st1 deletes the step, and the remaining st2 is renumbered to order 0.
            Assert.True(w.Core.RemoveStepFromScreen(screen, sis1));
            Assert.Null(w.Repo.BinMgr.FindStepById(st1.Id));
            var left = w.Repo.BinMgr.FindScreenById(screen.Id).ListStepInScreen.Single();
            Assert.Equal(st2.Id, left.StepId);
            Assert.Equal(0, left.Order);
        }

        [Fact]
        public void Components_are_created_edited_moved_replaced_and_removed()
        {
            var w = NewAppWorld("LiteDB", out var app, out var appRev);
            var screen = NewScreen(w, app, appRev, "s1");
            w.Core.CreateStepByName(app, screen, "st1", out Step step, out _, out _);
            // Single asserts that the default step model has exactly one place, and all four
            // components go into it.
            var root = w.Repo.ModelsMgr.FindStepModelById(step.StepModelId).ListStepItemPlace.Single();
            UIComponentStepItemPlace lb, tb, rb, cb;
            Assert.True(w.Core.CreateComponentByName(step, "lb", ComponentType.Label, root, out lb, out _));
            Assert.True(w.Core.CreateComponentByName(step, "tb", ComponentType.TextBox, root, out tb, out _));
            Assert.True(w.Core.CreateComponentByName(step, "rb", ComponentType.RadioButton, root, out rb, out _));
            Assert.True(w.Core.CreateComponentByName(step, "cb", ComponentType.Combobox, root, out cb, out _));
            // A component name already in the step is refused with ErrStepNameIsAlreadyUsed, even
            // though the new component is of another type.
            Assert.False(w.Core.CreateComponentByName(step, "lb", ComponentType.TextBox, root, out _, out ErrorEditor error));
            Assert.Equal(SystemTextCode.ErrStepNameIsAlreadyUsed.ToString(), error.Code);

            w.Core.Helper.CreateTextCode(app, "Hello", out TextCode textCode);
            Assert.True(w.Core.UpdateUILabelTextCode(step, (UILabel)lb.UIComponent, textCode.Id));
            Assert.True(w.Core.SetIsChecked(step, (UIRadioButton)rb.UIComponent, true));
            // This overload takes a bool instead of a place; its effect is read back below as tb's
            // ExportIt being true.
            w.Core.ChangeComponentPlace(step, tb.UIComponent, true);
            // lb was at position 0 and tb at 1; after the move, lb is 1 and tb is 0.
            Assert.True(w.Core.MoveDownComponentInStep(step, lb));
            // Removing cb leaves three components, both in the place list and in the stack panel.
            Assert.True(w.Core.RemoveComponentFromStep(step, cb.UIComponent));

            var stored = w.Repo.BinMgr.FindStepById(step.Id);
            var byName = stored.ListUIComponentStepItemPlace.ToDictionary(p => p.UIComponent.Name, p => p.UIComponent);
            Assert.Equal(new[] { "lb", "rb", "tb" }, byName.Keys.OrderBy(k => k));
            Assert.Equal(textCode.Id, ((UILabel)byName["lb"]).TextCodeId);
            // The label is also found by walking the container tree, and that copy carries the
            // text code as well.
            Assert.Equal(textCode.Id, ((UILabel)w.Core.Helper.FindUIComponentById(stored.UIContainer, lb.UIComponent.Id)).TextCodeId);
            Assert.True(((UIRadioButton)byName["rb"]).IsChecked);
            Assert.True(byName["tb"].ExportIt);
            Assert.Equal(new[] { 1, 0 }, new[] { byName["lb"].Position, byName["tb"].Position });
            Assert.Equal(3, ((UIStackPanel)stored.UIContainer).ListUIComponent.Count);
            // A dock panel built only in memory checks that the helper's lookup also reaches a
            // center component, returning the same instance.
            var dock = new UIDockPanel { Id = "dock", UIComponentCenter = lb.UIComponent };
            Assert.Same(lb.UIComponent, w.Core.Helper.FindUIComponentById(dock, lb.UIComponent.Id));

            // A new step model leaves the components without a place until each is re-placed.
            var grid = w.Repo.ModelsMgr.FindStepModelByName(StepModelType.BuiltIn_2Col_Left_SmallRight.ToString());
            w.Core.ChangeStepModel(step, grid, out _);
            var right = grid.ListStepItemPlace.Single(p => p.PanelName == "Right");
            // After the model change, lb is put in the Right place, and the grid's right component
            // is then a stack panel holding only lb.
            Assert.True(w.Core.ChangeComponentPlace(step, lb, right));
            stored = w.Repo.BinMgr.FindStepById(step.Id);
            var rightPanel = (UIStackPanel)((UIGrid2Col1Line)stored.UIContainer).UIComponentRight;
            Assert.Equal("lb", rightPanel.ListUIComponent.Single().Name);
        }

        [Theory]
        [InlineData("LiteDB")]
        [InlineData("InMemory")]
        public void Data_tables_and_strings_are_edited_and_removed(string kind)
        {
            var w = NewAppWorld(kind, out var app, out _);
            // The table gets the columns Key and Value and one row. The helper sets the Key cell
            // in memory, and UpdateDataTableRow then saves it.
            var table = w.Core.CreateDataTable(app, "T");
            w.Core.CreateDataTableColumn(app, table, "Key");
            var value = w.Core.CreateDataTableColumn(app, table, "Value");
            var row = w.Core.CreateDataTableRow(app, table);
            w.Core.Helper.SetDataTableRowValue(table, row, "Key", "k1");
            w.Repo.BinMgr.UpdateDataTableRow(row);
            var str = w.Core.CreateDataString(app, "S");

            var storedRow = w.Repo.BinMgr.FindDataTableRowById(app, table.Id, row.Id);
            // The stored row holds one cell per column. Cast expects every cell to be a
            // DataTableCellString, and the first one holds k1.
            Assert.Equal(2, storedRow.ListDataCell.Count);
            Assert.Equal("k1", storedRow.ListDataCell.Cast<DataTableCellString>().First().Value);
            // Deleting the Value column also drops its cell from the stored row.
            Assert.True(w.Core.DeleteDataTableColumn(app, table, value));
            Assert.Single(w.Repo.BinMgr.FindDataTableRowById(app, table.Id, row.Id).ListDataCell);
            Assert.Equal("Key", ((DataTable)w.Repo.BinMgr.FindDataById(app, table.Id)).ListColumn.Single().Name);
            Assert.True(w.Core.DeleteDataTableRow(table, row));
            Assert.Null(w.Repo.BinMgr.FindDataTableRowById(app, table.Id, row.Id));

            // Removing the table leaves the string S as the application's only data.
            Assert.True(w.Core.RemoveData(app, table));
            Assert.Null(w.Repo.BinMgr.FindDataById(app, table.Id));
            Assert.Equal(str.Id, w.Repo.BinMgr.GetListData(app).Single().Id);
        }

        [Fact]
        public void Search_finds_where_a_text_code_and_a_data_table_are_used()
        {
            // This world includes the sample, so its text codes and its OuiNonSaisPas table exist.
            var w = new SampleWorld(RepoFixture.NewLiteDB());
            // A label with no text code yet and a combo box with no table are skipped, not fatal.
            var step = w.StepAt(w.ScreenAt(0), 0);
            // The new label and combo box go in the place of the first step's first component.
            var place = step.ListUIComponentStepItemPlace[0].StepItemPlace;
            w.Core.CreateComponentByName(step, "lbNew", ComponentType.Label, place, out _, out _);
            w.Core.CreateComponentByName(step, "cbNew", ComponentType.Combobox, place, out _, out _);

            var textCode = w.Repo.BinMgr.FindTextCodeByTextCode(w.App, "Aimez_vous_les_chiens");
            // Only the sample label that uses the text code is returned; lbNew, which has no text
            // code, is passed over.
            var byText = w.Core.SearchInUIComponentTextCode(w.App, textCode).ListSearchResultIn.Cast<OneSearchResultInUIComponent>();
            Assert.Equal("lbQuestAimerChiens", byText.Single().UIComponent.Name);
            var table = w.Repo.BinMgr.FindDataTableByName(w.App, "OuiNonSaisPas");
            var byData = w.Core.SearchInUIComponentData(w.App, table).ListSearchResultIn.Cast<OneSearchResultInUIComponent>();
            Assert.Equal("cbbOuiNonNeSaisPas", byData.Single().UIComponent.Name);
        }

        [Fact]
        public void Consistency_check_passes_the_sample_and_lists_the_faults_of_a_bad_revision()
        {
            var w = new SampleWorld(RepoFixture.NewLiteDB());
            // The sample revision is Correct, with no items.
            w.Core.RunConsistencyMgr.ProcessConsistency(w.App, w.AppRev, out RunConsistencyApplicationRev result);
            Assert.Equal(RunConsistencyApplicationRevState.Correct, result.State);
            Assert.Empty(result.ListRunConsistencyItem);

            // First screen with Prev and no Next, last screen with Next and no End, an empty step.
            var app = w.App;
            // bad is added as the last screen, with the default chain (Prev, Next, Abort) and one
            // empty step. The first screen then gets the BuiltIn_PrevEnd chain.
            var bad = NewScreen(w, app, w.AppRev, "bad");
            w.Core.CreateScreenChainForScreen(bad, w.Core.GetDefaultScreenChainModel());
            w.Core.CreateStepByName(app, bad, "empty", out _, out _, out _);
            var first = w.ScreenAt(0);
            w.Core.CreateScreenChainForScreen(first, w.Repo.ModelsMgr.FindScreenChainModelByName(ScreenChainModelType.BuiltIn_PrevEnd.ToString()));
            w.Core.RunConsistencyMgr.ProcessConsistency(app, w.AppRev, out result);
            Assert.Equal(RunConsistencyApplicationRevState.Wrong, result.State);
            // The five codes must come in exactly this order: first screen, last screen, then the
            // step.
            Assert.Equal(new[]
            {
                RunConsistencyCode.FirstScreen_ShouldNot_Have_ScreenChain_Cmd_Prev,
                RunConsistencyCode.FirstScreen_Should_Have_ScreenChain_Cmd_Next,
                RunConsistencyCode.LastScreen_ShouldNot_Have_ScreenChain_Cmd_Next,
                RunConsistencyCode.LastScreen_Should_Have_ScreenChain_Cmd_End_Or_Goto,
                RunConsistencyCode.Step_Should_Have_OneComponent_AtLeast
            }, result.ListRunConsistencyItem.Select(i => i.Code));

            // A revision with no screens yields the single item AnyScreenInApplicationRev.
            var empty = new ApplicationRev { ApplicationId = app.Id };
            w.Core.RunConsistencyMgr.ProcessConsistency(app, empty, out result);
            Assert.Equal(RunConsistencyCode.AnyScreenInApplicationRev, result.ListRunConsistencyItem.Single().Code);
        }

        [Fact]
        public void Translations_languages_and_text_codes()
        {
            var w = NewAppWorld("LiteDB", out var app, out _);
            var i18n = w.Core.I18nCore;
            var frFR = w.Repo.SettingsMgr.FindLanguageCodeByCode("fr-FR");
            var enGB = w.Repo.SettingsMgr.FindLanguageCodeByCode("en-GB");
            // Adding a language before any first language is set returns null.
            Assert.Null(i18n.AddLanguageToApplication(app, enGB));
            var frTexts = i18n.SetFirstLanguageToApplication(app, frFR);
            var enTexts = i18n.AddLanguageToApplication(app, enGB);
            Assert.True(app.I18nMgr.IsMultiLanguage);

            Assert.True(i18n.CreateTextCodeAndTranslatedText(app, enTexts, "Hello", "Hello", out TextCode hello, out TranslatedTextCode helloEn));
            // As the editor does, each set of texts is read again before it is changed.
            frTexts = w.Repo.BinMgr.FindLangTranslatedTextCodeByLanguageCode(app, frFR);
            Assert.True(i18n.CreateTextCodeAndTranslatedText(app, frTexts, "Bye", "Au revoir", out TextCode bye, out _));
            // The English text also went to the default (French) set; "Bye" is missing in English.
            Assert.NotNull(w.Repo.BinMgr.FindTranslatedTextByTextCodeAndLangCode(app, hello.Id, frFR));
            // Hello has an English text but Bye does not, so one translation is missing for en-GB.
            Assert.Equal(1, i18n.GetCountMissingTranslatedTextForLanguageCode(app, w.Repo.BinMgr.FindLangTranslatedTextCodeById(app, enTexts.Id), enGB));
            // de-DE was never added to the application, so it has no text for Hello.
            Assert.Null(w.Repo.BinMgr.FindTranslatedTextByTextCodeAndLangCode(app, hello.Id, w.Repo.SettingsMgr.FindLanguageCodeByCode("de-DE")));

            // Hello's code and its English text change, but its id stays the same.
            Assert.True(i18n.UpdateTextCodeAndTranslatedText(app, enTexts, hello, helloEn, "Hello_World", "Hello world", out _));
            Assert.Equal("Hello world", w.Repo.BinMgr.FindTranslatedTextByTextCodeAndLangCode(app, hello.Id, enGB).Text);
            Assert.Equal(hello.Id, w.Repo.BinMgr.FindTextCodeByTextCode(app, "Hello_World").Id);
            // Bye is already a code, so the rename is refused and the code stays Hello_World.
            Assert.False(i18n.UpdateTextCodeAndTranslatedText(app, enTexts, hello, helloEn, "Bye", "Hello world", out _));
            Assert.Equal("Hello_World", w.Repo.BinMgr.FindTextCodeById(app, hello.Id).Code);
            w.Core.CreateEditApplicationByName("App2", out EditApplication editApp2, out _, out _);
            // Text codes belong to one application, so App2 does not see Hello_World.
            Assert.Null(w.Repo.BinMgr.FindTextCodeByTextCode(w.Repo.BinMgr.FindApplicationById(editApp2.ApplicationId), "Hello_World"));

            Assert.True(i18n.ChangeDefaultLanguageCode(app, enGB, true));
            Assert.Equal(enGB.Id, w.Repo.BinMgr.FindApplicationById(app.Id).I18nMgr.DefaultLanguageCodeId);

            // Deleting Bye also removes it from the French set, which keeps only Hello's entry.
            Assert.True(i18n.DeleteTextCode(app, bye));
            Assert.Null(w.Repo.BinMgr.FindTextCodeById(app, bye.Id));
            Assert.Single(w.Repo.BinMgr.FindLangTranslatedTextCodeByLanguageCode(app, frFR).ListTranslatedTextCodeId);
        }
    }
}
