/*
 * Turns design-time UI definitions (containers, labels, combo boxes, text boxes, radio buttons)
 * into their runtime Exe counterparts, using the repository to look up data tables, rows and
 * translated texts. Container builders and BuildExeUIComponent call each other recursively, so a
 * nested layout tree becomes an Exe tree of the same shape. Label text and combo-box rows are
 * looked up against the stored application and selected language. SetApplication and
 * SetSelectedLanguage must therefore be called before building anything that contains labels or
 * combo boxes. BuildExeStepContent is the entry point for steps; it also writes the result back
 * through ExecResult.UpdateExeStep.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrivo.Launcher.Core
{
    public class ExeUIContentBuilder
    {       
        /// <summary>
        /// Repository used for every lookup and for persisting the finished step; supplied once in
        /// the constructor.
        /// </summary>
        IPrirevelReposit           _prirevelReposit;
        /// <summary>
        /// Application passed to each BinMgr lookup; its I18nMgr also gives the default language
        /// when a label has no text in the selected one.
        /// </summary>
        Application           _application;
        /// <summary>
        /// Language tried first when resolving label text in LoadTextCodeAndTranslatedText.
        /// </summary>
        LanguageCode          _selectedLanguageCode;
        LangTranslatedTextCode _selectedLangTranslatedTextCode;

        public ExeUIContentBuilder(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
        }

        public void SetApplication(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// Only the language code is read by the text lookup below; the translated-text code is
        /// stored alongside it.
        /// </summary>
        public void SetSelectedLanguage(LanguageCode selectedLanguageCode, LangTranslatedTextCode selectedLangTranslatedTextCode)
        {
            _selectedLanguageCode         = selectedLanguageCode;
            _selectedLangTranslatedTextCode = selectedLangTranslatedTextCode;
        }

        /// <summary>
        /// The exeStep is expected to be saved already (ExecBuilder.CreateExeStep does this),
        /// because the finished container is written with an update rather than a save.
        /// </summary>
        public void BuildExeStepContent(Step step, ExeStep exeStep) 
        {
            List<ExeUIComponentBase> listExeUIComponent = new List<ExeUIComponentBase>();
            // Passing the step makes BuildExeUIComponent record, in listExeUIComponent, each leaf
            // component the step places through its ListUIComponentStepItemPlace.
            var exeUIContainer = BuildExeUIContainer(step, step.UIContainer, listExeUIComponent);
            exeStep.ExeUIContainer = exeUIContainer;
            _prirevelReposit.ExecResult.UpdateExeStep(exeStep);
        }

        /// <summary>
        /// Overload for screens and screen chains, which have no step: with a null step the
        /// component list is never touched, so it can be null too.
        /// </summary>
        public ExeUIContainerBase BuildExeUIContainer(UIContainerBase uiContainer)
        {
            return BuildExeUIContainer(null, uiContainer, null);
        }

        /// <summary>
        /// Dispatches on the concrete container type; any container type other than the three
        /// handled here yields null.
        /// </summary>
        public ExeUIContainerBase BuildExeUIContainer(Step step, UIContainerBase uiContainer, List<ExeUIComponentBase> listExeUIComponent)
        {
            // Type converter
            if (uiContainer is UIGrid2Col1Line)
                return BuildUIGrid2Col1Line(step, uiContainer as UIGrid2Col1Line, listExeUIComponent);

            if (uiContainer is UIDockPanel)
                return BuildUIDockPanel(step, uiContainer as UIDockPanel, listExeUIComponent);

            if (uiContainer is UIStackPanel)
                return BuildUIStackPanel(step, uiContainer as UIStackPanel, listExeUIComponent);

            return null;
        }

        /// <summary>
        /// Left and right cells stay null when the definition leaves them empty, so the Exe grid
        /// mirrors the definition's empty slots.
        /// </summary>
        private ExeUIContainerBase BuildUIGrid2Col1Line(Step step, UIGrid2Col1Line uiGrid2Col1Line, List<ExeUIComponentBase> listExeUIComponent)
        {
            ExeUIGrid2Col1Line exeUIGrid2Col1Line = new ExeUIGrid2Col1Line(uiGrid2Col1Line.Id,
                                                                           uiGrid2Col1Line.Name,
                                                                           uiGrid2Col1Line.ExportIt);
            exeUIGrid2Col1Line.Name = uiGrid2Col1Line.Name;
            if(uiGrid2Col1Line.UIComponentLeft != null)
                exeUIGrid2Col1Line.UIComponentLeft = BuildExeUIComponent(step, uiGrid2Col1Line.UIComponentLeft, listExeUIComponent);
            if (uiGrid2Col1Line.UIComponentRight != null)
                exeUIGrid2Col1Line.UIComponentRight = BuildExeUIComponent(step, uiGrid2Col1Line.UIComponentRight, listExeUIComponent);
            return exeUIGrid2Col1Line;
            
        }

        /// <summary>
        /// Each of the five dock slots is built only if set, so unset slots stay null on the Exe
        /// panel.
        /// </summary>
        private ExeUIDockPanel BuildUIDockPanel(Step step, UIDockPanel uiDockPanel, List<ExeUIComponentBase> listExeUIComponent)
        {
            ExeUIDockPanel exeUIDockPanel = new ExeUIDockPanel(uiDockPanel.Id,uiDockPanel.Name, uiDockPanel.ExportIt);
            exeUIDockPanel.Name = uiDockPanel.Name;
            if(uiDockPanel.UIComponentBottom != null) 
                exeUIDockPanel.UIComponentBottom = BuildExeUIComponent(step, uiDockPanel.UIComponentBottom, listExeUIComponent);
            if (uiDockPanel.UIComponentCenter != null)
                exeUIDockPanel.UIComponentCenter = BuildExeUIComponent(step, uiDockPanel.UIComponentCenter, listExeUIComponent);
            if (uiDockPanel.UIComponentLeft != null)
                exeUIDockPanel.UIComponentLeft = BuildExeUIComponent(step, uiDockPanel.UIComponentLeft, listExeUIComponent);
            if (uiDockPanel.UIComponentRight != null)
                exeUIDockPanel.UIComponentRight = BuildExeUIComponent(step, uiDockPanel.UIComponentRight, listExeUIComponent);
            if (uiDockPanel.UIComponentTop != null)
                exeUIDockPanel.UIComponentTop = BuildExeUIComponent(step, uiDockPanel.UIComponentTop, listExeUIComponent);
            
            return exeUIDockPanel;
        }

        /// <summary>
        /// Copies layout settings (orientation and both alignments) before adding children, then
        /// builds every child recursively.
        /// </summary>
        private ExeUIStackPanel BuildUIStackPanel(Step step, UIStackPanel uiStackPanel, List<ExeUIComponentBase> listExeUIComponent)
        {
            ExeUIStackPanel exeUIStackPanel = new ExeUIStackPanel(uiStackPanel.Id, uiStackPanel.Name, uiStackPanel.ExportIt);
            exeUIStackPanel.Name = uiStackPanel.Name;
            exeUIStackPanel.Orientation     = uiStackPanel.Orientation;    
            exeUIStackPanel.HorAlignement   = uiStackPanel.HorAlignement;  
            exeUIStackPanel.VertAlignement  = uiStackPanel.VertAlignement; 
            // Children are added in ascending Position. LINQ OrderBy is stable, so two children
            // with equal Position keep their list order.
            foreach (var uiComponent in uiStackPanel.ListUIComponent.OrderBy(c => c.Position)) 
            {
                var exeUIComponent = BuildExeUIComponent(step, uiComponent, listExeUIComponent);
                exeUIStackPanel.AddComponent(exeUIComponent); 
            }
            return exeUIStackPanel;
        }

        /// <summary>
        /// Containers recurse back into BuildExeUIContainer, while leaves go through
        /// BuildExeFinalComponent; that mutual recursion is how nested layouts are walked.
        /// </summary>
        public ExeUIComponentBase BuildExeUIComponent(Step step, UIComponentBase componentSrc, List<ExeUIComponentBase> listExeUIComponent)
        {
            // Type converter
            if (componentSrc is UIContainerBase)
                return BuildExeUIContainer(step, componentSrc as UIContainerBase, listExeUIComponent);

            // A leaf type with no branch in BuildExeFinalComponent throws here, so every new leaf
            // type needs a case there.
            ExeUIComponentBase exeUIComponent = BuildExeFinalComponent(componentSrc);
            if (step != null)
            {
                // Matches on the built component's UIComponentId; only components placed by this
                // step are added to the list, others are still returned and placed in the tree.
                UIComponentStepItemPlace uiComponentStepItemPlace = step.ListUIComponentStepItemPlace.Find(c => c.UIComponent.Id.Equals(exeUIComponent.UIComponentId));
                if (uiComponentStepItemPlace != null)
                    listExeUIComponent.Add(exeUIComponent);
            }
            return exeUIComponent;
        }

        /// <summary>
        /// Handles leaf types only. Labels and combo boxes need repository lookups, while text
        /// boxes and radio buttons are copied field by field.
        /// </summary>
        public ExeUIComponentBase BuildExeFinalComponent(UIComponentBase componentSrc)
        {
            // Type converter
            if (componentSrc is UILabel)
                return BuildExeUILabel(componentSrc as UILabel);
            else if (componentSrc is UIComboBox)
            {
                return BuildExeUIComboBox(componentSrc as UIComboBox);
            }
            else if (componentSrc is UITextBox)
            {
                UITextBox uiTextBox      = componentSrc as UITextBox;
                ExeUITextBox  exeUITextBox = new ExeUITextBox(uiTextBox.Id, uiTextBox.Name, uiTextBox.ExportIt);
                exeUITextBox.Text = uiTextBox.Text;
                exeUITextBox.ExportIt = uiTextBox.ExportIt;
                return exeUITextBox;
            }
            else if (componentSrc is UIRadioButton)
            {
                // Radio buttons keep GroupName so that buttons sharing a group can still be told
                // apart at run time.
                UIRadioButton uiRadioButton      = componentSrc as UIRadioButton;
                ExeUIRadioButton exeUIRadioButton = new ExeUIRadioButton(uiRadioButton.Id, uiRadioButton.Name, uiRadioButton.ExportIt);
                exeUIRadioButton.Text = uiRadioButton.Text;
                exeUIRadioButton.IsChecked = uiRadioButton.IsChecked;
                exeUIRadioButton.GroupName = uiRadioButton.GroupName;
                exeUIRadioButton.ExportIt = uiRadioButton.ExportIt;
                return exeUIRadioButton;
            }
            else
                throw new Exception("ExeStepUIComponentBuilder.BuildExeUIComponent(), case is missing!");
        }
        
        /// <summary>
        /// Label text is resolved now, in the selected language or a fallback, so the Exe label
        /// holds plain text rather than a text code.
        /// </summary>
        public ExeUILabel BuildExeUILabel(UILabel uiLabel)
        {
            ExeUILabel exeUILabel = new ExeUILabel(uiLabel.Id, uiLabel.Name, uiLabel.ExportIt);
            TextCode textCode; TranslatedTextCode translatedText; string textOut;
            // The bool result is not read here; only textOut is used.
            LoadTextCodeAndTranslatedText(uiLabel.TextCodeId, out textCode, out translatedText, out textOut );
            exeUILabel.Text       = textOut;
            exeUILabel.ExportIt = uiLabel.ExportIt;
            return exeUILabel;
        }

        /// <summary>
        /// Only string cells are converted; any other cell type returns null, which the combo-box
        /// builder then adds to the row as is.
        /// </summary>
        public ExeDataTableCellBase CreateExeDataTableCell(string columnId, string exeRowId, DataTableCellBase cell)
        {
            // Type converter
            if (cell is DataTableCellString)
            {
                DataTableCellString dataTableCell = cell as DataTableCellString;
                return new ExeDataTableCellString(columnId, exeRowId, dataTableCell.Value);
            }
            return null;
        }

        // PRIVATE PART ------------------------------------------------------

        private ExeUIComboBox BuildExeUIComboBox(UIComboBox uiComboBox)
        {
            // tres important la creation de ExeUIComboBox doit etre avant SelectedItem = null !!!
            ExeUIComboBox exeUIComboBox = new ExeUIComboBox(uiComboBox.Id, uiComboBox.Name, uiComboBox.ExportIt);
            exeUIComboBox.LastUpdateStruct = uiComboBox.LastUpdateStruct;
            exeUIComboBox.DataTableId = uiComboBox.DataTableId;
            exeUIComboBox.DisplayedColumnId = uiComboBox.DisplayedColumnId;
            exeUIComboBox.ExportIt = uiComboBox.ExportIt;
            
            // Rows are copied from the stored data table into the combo box, so the Exe combo
            // carries its own item list.
            DataTable dataTable = _prirevelReposit.BinMgr.FindDataById(_application, uiComboBox.DataTableId) as DataTable;
            // A combo box whose data table is not chosen yet runs with no item.
            if (dataTable == null) return exeUIComboBox;
            // Follows dataTable.ListRowId order and fetches each row by id, so items appear in the
            // table's row order.
            foreach(String rowId in dataTable.ListRowId)
            {
                DataTableRow row = _prirevelReposit.BinMgr.FindDataTableRowById(_application, dataTable.Id, rowId);
                ExeDataTableRow exeRow = new ExeDataTableRow(row.Id);
                foreach (DataTableCellBase cell in row.ListDataCell)
                {                   
                    // Cells are keyed by column id and the new row's id, which is the same row id
                    // as in the table.
                    ExeDataTableCellBase exeCell = CreateExeDataTableCell(cell.ColumnId, exeRow.DataTableRowId, cell);
                    exeRow.AddExeDataTableCell(exeCell);
                }
                exeUIComboBox.AddListExeDataTableRow(exeRow);
            }
            exeUIComboBox.ExeDataTableRowSelected = null; 
            if (uiComboBox.SelectedRow == null) return exeUIComboBox;
            
            // The selection is re-pointed at the matching row built above, not at the definition's
            // row object. If that row id is no longer in the table, FirstOrDefault leaves the
            // selection null.
            exeUIComboBox.ExeDataTableRowSelected = exeUIComboBox.ListExeDataTableRow.Where(r => r.DataTableRowId.Equals(uiComboBox.SelectedRow.Id)).FirstOrDefault();          
            
            return exeUIComboBox;
        }
                
        /// <summary>
        /// Fallback order: the selected language first; then, if the text code exists, the
        /// application's default language; then a placeholder. Example: with no text in the
        /// selected language but one in the default language, the default-language text is
        /// returned.
        /// </summary>
        private bool LoadTextCodeAndTranslatedText(string textCodeId, out TextCode textCode, out TranslatedTextCode translatedText, out string textOut)
        {
            textCode      = _prirevelReposit.BinMgr.FindTextCodeById(_application, textCodeId);
            translatedText = _prirevelReposit.BinMgr.FindTranslatedTextByTextCodeAndLangCode(_application,textCodeId, _selectedLanguageCode);
            if (translatedText != null)
            {
                textOut = translatedText.Text;
                return true;
            }
            // Needs _application.I18nMgr, so SetApplication must have run before any label is
            // built.
            LanguageCode defaultLanguageCode = _prirevelReposit.SettingsMgr.FindLanguageCodeById(_application.I18nMgr.DefaultLanguageCodeId);
            translatedText = _prirevelReposit.BinMgr.FindTranslatedTextByTextCodeAndLangCode(_application,textCodeId, defaultLanguageCode);
            // A missing text code gives this placeholder even if a default-language translation
            // was found just above.
            if (textCode == null)
            {
                textOut = "(null) no TextCode!";
                return true;
            }
            if (translatedText != null)
            {
                textOut = translatedText.Text;
                return true;
            }
            // Text code exists but has no text in either language, so its Code is shown to make
            // the gap visible.
            textOut = "(null), code=" + textCode.Code;
            return true;
        }
    }
}
