/*
 * Runs editor jobs on the sample stored in LiteDB, through the core, the repository or the field
 * editor view models. It then reads the store back or builds a test run of the step. TestRunStep
 * builds the executable revision, screen and step from stored objects, so the tests check what a
 * run would show. Tests that build view models first register an EditorTestController with an
 * AnsweringDlg on AppCtrlLocator. AppCtrlLocator.AppCtrl then gives the test's repository, dialogs
 * and core.
 */
using System.Linq;
using Melrivo.DataModel;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.ViewModels;
using Melrivo.Launcher.Core;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl.Components;
using Xunit;

namespace Melrivo.Tests
{
    /// <summary>
    /// The library ends of the editor's jobs, on steps and applications read back from the LiteDB
    /// store as the editor's views read them, checked through a test run of the step.
    /// </summary>
    public class EditorJobsTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts on its own world and
        /// store.
        /// </summary>
        private readonly SampleWorld _w = new SampleWorld(RepoFixture.NewLiteDB());

        /// <summary>
        /// Builds in order: the revision's run epoch, then the screen at order 0 in that epoch,
        /// then the step's content with its stored step model.
        /// </summary>
        private ExeStep TestRunStep(Screen screen, Step step)
        {
            var run = new RunDriver(_w.Repo);
            var builder = new ExecBuilder(_w.Repo);
            builder.BuildExeApplicationRev(_w.App, _w.AppRev, run.Params(_w.App), out _, out ExeApplicationRevRunEpoch epoch);
            var exeScreen = builder.BuildExeScreen(epoch, new ScreenInAppRev(_w.AppRev.Id, screen.Id, 0), screen);
            return builder.BuildExeStepContent(exeScreen.Id, step, _w.Repo.ModelsMgr.FindStepModelById(step.StepModelId));
        }

        /// <summary>
        /// Single throws when no placed component, or more than one, has the name.
        /// </summary>
        private UIComponentBase Placed(Step step, string name)
        {
            return step.ListUIComponentStepItemPlace.Single(p => p.UIComponent.Name == name).UIComponent;
        }

        [Fact]
        public void Component_edits_on_a_stored_step_reach_its_test_run()
        {
            var screen = _w.ScreenAt(0);
            // Label text in the single language: a text code made from the text, then set on the label.
            var step = _w.StepAt(screen, 1);
            var i18n = _w.Core.I18nCore;
            // The code is made from the text, then saved with the same text in the single text
            // set.
            Assert.True(i18n.GenerateTextCodeFromText(_w.App, "Your category, please", out string code));
            var texts = _w.Repo.BinMgr.FindLangTranslatedTextCodeById(_w.App, _w.App.I18nMgr.ListLangTranslatedTextCodeId.Single());
            i18n.CreateTextCodeAndTranslatedText(_w.App, texts, code, "Your category, please", out TextCode textCode, out _);
            _w.Core.UpdateUILabelTextCode(step, (UILabel)Placed(step, "lbDefinirCategorie"), textCode.Id);
            // A radio button's text and checked state, and a removed component.
            step = _w.StepAt(screen, 1);
            ((UIRadioButton)Placed(step, "rdbPauvre")).Text = "Poor";
            // The radio text is saved straight into the step before SetIsChecked. The step is read
            // again between jobs, so each job works on the stored state.
            _w.Repo.BinMgr.UpdateStep(step);
            _w.Core.SetIsChecked(step, (UIRadioButton)Placed(step, "rdbPauvre"), true);
            step = _w.StepAt(screen, 1);
            _w.Core.RemoveComponentFromStep(step, Placed(step, "rdbRiche"));

            // The run shows the label's new text and Poor, checked, and rdbRiche no longer exists.
            var exeStep = TestRunStep(screen, _w.StepAt(screen, 1));
            Assert.Equal("Your category, please", RunDriver.Find<ExeUILabel>(exeStep.ExeUIContainer, "lbDefinirCategorie").Text);
            var poor = RunDriver.Find<ExeUIRadioButton>(exeStep.ExeUIContainer, "rdbPauvre");
            Assert.Equal("Poor", poor.Text);
            Assert.True(poor.IsChecked);
            Assert.Null(RunDriver.Find<ExeUIRadioButton>(exeStep.ExeUIContainer, "rdbRiche"));
        }

        [Fact]
        public void A_combo_box_gets_its_data_table_then_its_column()
        {
            var screen = _w.ScreenAt(1);
            var step = _w.StepAt(screen, 0);
            var place = step.ListUIComponentStepItemPlace[0].StepItemPlace;
            _w.Core.CreateComponentByName(step, "cbNew", ComponentType.Combobox, place, out _, out _);
            var table = _w.Repo.BinMgr.GetListDataTable(_w.App).Single();

            // As the combo box's field editor does: the table first, then the column, each saved.
            step = _w.StepAt(screen, 0);
            var combo = (UIComboBox)Placed(step, "cbNew");
            combo.DataTableId = table.Id;
            // Saved twice, as the field editor does: first the table with no column, then column
            // 1.
            combo.DisplayedColumnId = null;
            _w.Repo.BinMgr.UpdateStep(step);
            combo.DisplayedColumnId = table.ListColumn[1].Id;
            _w.Repo.BinMgr.UpdateStep(step);

            var exeCombo = RunDriver.Find<ExeUIComboBox>(TestRunStep(screen, _w.StepAt(screen, 0)).ExeUIContainer, "cbNew");
            // The sample table has three rows, and all of them reach the combo box.
            Assert.Equal(3, exeCombo.ListExeDataTableRow.Count);
            Assert.Equal(table.ListColumn[1].Id, exeCombo.DisplayedColumnId);
        }

        [Fact]
        public void Renamed_data_are_saved()
        {
            var table = _w.Repo.BinMgr.GetListDataTable(_w.App).Single();
            var str = _w.Core.CreateDataString(_w.App, "S");
            // As the data list does: the name is changed, then the item saved in its own store.
            table.Name = "YesNo";
            // The table's structure and the string's value each go through their own update
            // method, and both are then found by their new names.
            _w.Repo.EditMgr.UpdateDataObjectStruct(table);
            str.Name = "S2";
            _w.Repo.EditMgr.UpdateDataValue(str);
            Assert.Equal(table.Id, _w.Repo.EditMgr.FindDataByName(_w.App, "YesNo").Id);
            Assert.Equal(str.Id, _w.Repo.EditMgr.FindDataByName(_w.App, "S2").Id);
        }

        [Fact]
        public void An_added_language_is_deleted_and_the_default_one_stays()
        {
            var i18n = _w.Core.I18nCore;
            var frFR = _w.Repo.SettingsMgr.FindLanguageCodeByCode("fr-FR");
            var deDE = _w.Repo.SettingsMgr.FindLanguageCodeByCode("de-DE");
            i18n.SetFirstLanguageToApplication(_w.App, frFR);
            i18n.AddLanguageToApplication(_w.App, deDE);

            // fr-FR, the default language, cannot be removed, while de-DE can. The stored
            // application then lists only fr-FR, with a single text set in French.
            Assert.False(i18n.RemoveLanguageFromApplication(_w.App, frFR));
            Assert.True(i18n.RemoveLanguageFromApplication(_w.App, deDE));
            var stored = _w.Repo.BinMgr.FindApplicationById(_w.App.Id).I18nMgr;
            Assert.Equal(new[] { frFR.Id }, stored.ListLanguageCodeId);
            Assert.Equal(frFR.Id, _w.Repo.BinMgr.FindLangTranslatedTextCodeById(_w.App, stored.ListLangTranslatedTextCodeId.Single()).LanguageCodeId);
        }

        [Fact]
        public void Field_editors_open_on_the_stored_state_and_show_their_edits()
        {
            AppCtrlLocator.Instance.SetAppController(new EditorTestController(_w.Repo, new AnsweringDlg(), _w.Core));
            // The screen's chain is selected, not made again from its model.
            var screen = _w.ScreenAt(0);
            // The chain is held before the view model is built. Assert.Same shows that the view
            // model selected this chain's model and did not replace the chain.
            var chain = screen.ScreenChain;
            var chainVM = new ScreenDetail_ScreenChainVM(screen);
            Assert.Same(chain, screen.ScreenChain);
            Assert.Equal(chain.ScreenChainModelId, chainVM.SelectedScreenChainModelInListVM.ScreenChainModel.Id);

            var step = _w.StepAt(screen, 1);
            var radioVM = new UIRadioButtonFieldsVM(step, (UIRadioButton)Placed(step, "rdbPauvre"));
            radioVM.Text = "Poor";
            Assert.Equal("Poor", radioVM.Text);

            // A combo box whose table was deleted opens with no table.
            _w.Core.RemoveData(_w.App, _w.Repo.BinMgr.GetListDataTable(_w.App).Single());
            step = _w.StepAt(screen, 0);
            var comboVM = new UIComboBoxFieldsVM(_w.App, step, (UIComboBox)Placed(step, "cbbOuiNonNeSaisPas"));
            Assert.Null(comboVM.SelectedDataTableInListVM);
            Assert.Empty(comboVM.ListDataTableColumnInListVM);
        }

        [Fact]
        public void A_label_lists_the_text_codes_that_its_language_does_not_translate_yet()
        {
            var i18n = _w.Core.I18nCore;
            i18n.SetFirstLanguageToApplication(_w.App, _w.Repo.SettingsMgr.FindLanguageCodeByCode("fr-FR"));
            var enGB = _w.Repo.SettingsMgr.FindLanguageCodeByCode("en-GB");
            var enTexts = i18n.AddLanguageToApplication(_w.App, enGB);
            // Choice picks "Use/Edit existing" from the combo. The queued OK and Cancel answer the
            // two dialogs, whose titles Asked then holds in order.
            var dlg = new AnsweringDlg { Choice = "Use/Edit existing" };
            dlg.Answers.Enqueue(CommonDlgResult.OK);
            dlg.Answers.Enqueue(CommonDlgResult.Cancel);
            AppCtrlLocator.Instance.SetAppController(new EditorTestController(_w.Repo, dlg, _w.Core));

            var step = _w.StepAt(_w.ScreenAt(0), 0);
            // The label is new and has no text code, and the command runs on the English set.
            new UILabelFieldsVM(_w.Core, _w.App, step, new UILabel("lbNew"), enTexts, enGB, null, null).EditComponentTextCmd.Execute(null);
            Assert.Equal(new[] { "Select action", "Select TextCode" }, dlg.Asked);
        }

        [Fact]
        public void A_table_column_deleted_from_filled_rows_leaves_a_table_that_opens_again()
        {
            // The table's field editor, joined to the editor's controller as at start.
            var dlg = new AnsweringDlg { Answer = CommonDlgResult.OK };
            AppCtrlLocator.Instance.SetAppController(new EditorTestController(_w.Repo, dlg, _w.Core));
            var table = AppCtrlLocator.AppCtrl.EditorCore.CreateDataTable(_w.App, "T");
            var vm = new DataTableFieldsVM(_w.App, table);
            foreach (var name in new[] { "code", "label", "extra" })
            {
                // Each column name is typed through Input for AddColCmd.
                dlg.Input = name;
                vm.AddColCmd.Execute(null);
            }
            vm.AddRowCmd.Execute(null);
            vm.AddRowCmd.Execute(null);
            var row = (GridRowVM)vm.DynDataGridVM.CollRowGrid[0];
            // Cell 2 belongs to the extra column, so the row holds a value there before that
            // column is deleted.
            row.Cells[2].Content = "x";

            // Choice names the column to delete.
            dlg.Choice = "extra";
            vm.DelColCmd.Execute(null);
            // Cell 0 is the code column; the edit is made after the delete.
            row.Cells[0].Content = "A";

            // The table is read again and opened in a new view model. Both kept columns and the
            // edited value are still there.
            var again = new DataTableFieldsVM(_w.App, _w.Repo.EditMgr.FindDataByName(_w.App, "T") as DataTable);
            Assert.Equal(new[] { "code", "label" }, again.DynDataGridVM.CollColumnGrid.Select(c => c.GridColumn.Name));
            Assert.Equal("A", ((GridRowVM)again.DynDataGridVM.CollRowGrid[0]).Cells[0].Content);
        }
    }
}
