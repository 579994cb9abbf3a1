/*
 * Builds the whole main window of a tag editor in one pass: it creates every menu, toolbar item,
 * context menu, timer, dialog, tooltip and control, sets their text, sizes and images, nests them,
 * and attaches their events to handler methods of the same form. The window is a menu bar and a
 * toolbar above a split container. The split container's fixed left side is a scrolling column of
 * tag fields with a cover picture area. Its right side is an item list above two status strips.
 * Many commands appear in several places, and each copy is bound to one shared handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {
        /// <summary>
        /// Creates and wires every part of the window in one pass. It only adds controls and never
        /// removes any, so running it a second time would leave two full sets side by side.
        /// NoInlining stops the JIT from merging the method into its caller, so it keeps its own
        /// frame in stack traces and profiles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitInitializer()
        {
            // Every component constructed with this container as its argument adds itself to it:
            // the four context menus, the five timers, the notify icon and the tooltip. Disposing
            // the container therefore disposes all of them together. The notify icon's entry in
            // the notification area is removed by that disposal too.
            _IteratorDefinition = new System.ComponentModel.Container();
            // Reads the resources embedded for this form type. Further down it supplies the open
            // dialog's filter and several images, looked up by keys made from a control's Name
            // string plus a property, such as "saveToolStripButton.Image". If a Name string
            // changes and its resource key does not, the lookup no longer matches. GetObject
            // returns null for a key it cannot find, so such an item simply shows no image.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StateAuthenticationReader));
            // Construction only: each object is created here with default settings, and its text,
            // size, image, parent and handlers are all set further down. A new control has to be
            // created in this block and also configured and parented below. The menu bar comes
            // first, followed by its top-level menus and then their items and separators.
            m_ContainerDefinition = new System.Windows.Forms.MenuStrip();
            exceptionDefinition = new System.Windows.Forms.ToolStripMenuItem();
            issuerGetter = new System.Windows.Forms.ToolStripMenuItem();
            _MappingDefinition = new System.Windows.Forms.ToolStripMenuItem();
            _RecordGetter = new System.Windows.Forms.ToolStripMenuItem();
            baseDefinition = new System.Windows.Forms.ToolStripSeparator();
            _SpecificationDefinition = new System.Windows.Forms.ToolStripMenuItem();
            _EventGetter = new System.Windows.Forms.ToolStripMenuItem();
            _BridgeGetter = new System.Windows.Forms.ToolStripMenuItem();
            structGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_InterceptorTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            m_StateTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            m_StubTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            mappingGetter = new System.Windows.Forms.ToolStripMenuItem();
            interpreterDefinition = new System.Windows.Forms.ToolStripSeparator();
            attributeDefinition = new System.Windows.Forms.ToolStripMenuItem();
            _FacadeDefinition = new System.Windows.Forms.ToolStripMenuItem();
            _StructDefinition = new System.Windows.Forms.ToolStripMenuItem();
            m_ExpressionGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_ProducerGetter = new System.Windows.Forms.ToolStripMenuItem();
            _MockGetter = new System.Windows.Forms.ToolStripSeparator();
            _WatcherGetter = new System.Windows.Forms.ToolStripMenuItem();
            visitorGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_TagGetter = new System.Windows.Forms.ToolStripMenuItem();
            _RuleGetter = new System.Windows.Forms.ToolStripMenuItem();
            _DispatcherGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_InterceptorGetter = new System.Windows.Forms.ToolStripMenuItem();
            _StateGetter = new System.Windows.Forms.ToolStripMenuItem();
            _AnnotationGetter = new System.Windows.Forms.ToolStripMenuItem();
            _DescriptorGetter = new System.Windows.Forms.ToolStripMenuItem();
            _ProccesorGetter = new System.Windows.Forms.ToolStripMenuItem();
            _ReponseGetter = new System.Windows.Forms.ToolStripMenuItem();
            advisorGetter = new System.Windows.Forms.ToolStripMenuItem();
            tokenGetter = new System.Windows.Forms.ToolStripMenuItem();
            listenerGetter = new System.Windows.Forms.ToolStripMenuItem();
            creatorGetter = new System.Windows.Forms.ToolStripMenuItem();
            _CallbackGetter = new System.Windows.Forms.ToolStripMenuItem();
            _WrapperGetter = new System.Windows.Forms.ToolStripMenuItem();
            _IdentifierGetter = new System.Windows.Forms.ToolStripMenuItem();
            _ContextGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_ProcessGetter = new System.Windows.Forms.ToolStripMenuItem();
            _RepositoryGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_RegistryGetter = new System.Windows.Forms.ToolStripMenuItem();
            _TemplateGetter = new System.Windows.Forms.ToolStripMenuItem();
            methodGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_PropertyGetter = new System.Windows.Forms.ToolStripMenuItem();
            policyGetter = new System.Windows.Forms.ToolStripMenuItem();
            annotationTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            _EventTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            writerTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            m_ParserTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            m_ComparatorTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            m_PredicateDefinition = new System.Windows.Forms.ToolStripMenuItem();
            regDefinition = new System.Windows.Forms.ToolStripMenuItem();
            _DecoratorGetter = new System.Windows.Forms.ToolStripMenuItem();
            printerGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_DefinitionGetter = new System.Windows.Forms.ToolStripMenuItem();
            _GetterGetter = new System.Windows.Forms.ToolStripMenuItem();
            serializerDefinition = new System.Windows.Forms.ToolStripMenuItem();
            _ModelGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_ProducerTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            dispatcherDefinition = new System.Windows.Forms.ToolStripMenuItem();
            // The toolbar and its items come next. Most of them repeat a command that also exists
            // as a menu item, and each is later bound to the same handler as that menu item. A
            // command can therefore have two or three separate item objects, and each object's
            // Enabled state is set separately.
            connectionDefinition = new System.Windows.Forms.ToolStrip();
            m_SchemaGetter = new System.Windows.Forms.ToolStripButton();
            collectionDefinition = new System.Windows.Forms.ToolStripButton();
            _ImporterGetter = new System.Windows.Forms.ToolStripButton();
            globalGetter = new System.Windows.Forms.ToolStripSeparator();
            callbackDefinition = new System.Windows.Forms.ToolStripButton();
            m_WriterGetter = new System.Windows.Forms.ToolStripButton();
            helperGetter = new System.Windows.Forms.ToolStripButton();
            workerGetter = new System.Windows.Forms.ToolStripButton();
            m_ExporterGetter = new System.Windows.Forms.ToolStripButton();
            // A drop-down button opens its list from the whole button. The split buttons created
            // below instead separate a clickable main part from the arrow that opens their list,
            // so they raise a different event for each part.
            tagTokenizer = new System.Windows.Forms.ToolStripDropDownButton();
            m_ConfigTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            bridgeTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            _CollectionGetter = new System.Windows.Forms.ToolStripButton();
            m_IdentifierDefinition = new System.Windows.Forms.ToolStripSeparator();
            _ObjectGetter = new System.Windows.Forms.ToolStripButton();
            m_ConfigGetter = new System.Windows.Forms.ToolStripButton();
            _StubGetter = new System.Windows.Forms.ToolStripSeparator();
            m_FieldGetter = new System.Windows.Forms.ToolStripButton();
            m_AccountGetter = new System.Windows.Forms.ToolStripSeparator();
            singletonGetter = new System.Windows.Forms.ToolStripSplitButton();
            m_ConfigurationGetter = new System.Windows.Forms.ToolStripSplitButton();
            filterGetter = new System.Windows.Forms.ToolStripSplitButton();
            prototypeGetter = new System.Windows.Forms.ToolStripSeparator();
            m_TestsGetter = new System.Windows.Forms.ToolStripButton();
            m_CodeGetter = new System.Windows.Forms.ToolStripSplitButton();
            _BroadcasterGetter = new System.Windows.Forms.ToolStripMenuItem();
            messageGetter = new System.Windows.Forms.ToolStripMenuItem();
            _MerchantGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_ReaderGetter = new System.Windows.Forms.ToolStripMenuItem();
            _ValueGetter = new System.Windows.Forms.ToolStripMenuItem();
            threadGetter = new System.Windows.Forms.ToolStripButton();
            _FieldTokenizer = new System.Windows.Forms.ToolStripDropDownButton();
            m_ObserverTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            strategyTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            _ProxyTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            dicTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            _InvocationGetter = new System.Windows.Forms.ToolStripButton();
            m_ParamGetter = new System.Windows.Forms.ToolStripSeparator();
            classGetter = new System.Windows.Forms.ToolStripButton();
            // Context menus named listViewColumnContextMenuStrip and listViewItemContextMenuStrip.
            // They are created with the container, like the notify and picture menus further down,
            // so they are disposed together with the other components.
            _CandidateGetter = new System.Windows.Forms.ContextMenuStrip(_IteratorDefinition);
            m_ParameterGetter = new System.Windows.Forms.ToolStripMenuItem();
            _ManagerGetter = new System.Windows.Forms.ContextMenuStrip(_IteratorDefinition);
            composerGetter = new System.Windows.Forms.ToolStripMenuItem();
            serviceGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_ExceptionGetter = new System.Windows.Forms.ToolStripMenuItem();
            _PredicateGetter = new System.Windows.Forms.ToolStripMenuItem();
            queueGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_PageGetter = new System.Windows.Forms.ToolStripSeparator();
            m_IteratorGetter = new System.Windows.Forms.ToolStripMenuItem();
            utilsGetter = new System.Windows.Forms.ToolStripMenuItem();
            _RoleGetter = new System.Windows.Forms.ToolStripMenuItem();
            connectionGetter = new System.Windows.Forms.ToolStripMenuItem();
            // Five timers. None is enabled in this method, and a Windows Forms timer raises Tick
            // only after Enabled is set or Start is called. Tick runs on the UI thread, so a
            // handler may touch controls directly, but a slow handler also blocks input for as
            // long as it runs.
            _ContainerGetter = new System.Windows.Forms.Timer(_IteratorDefinition);
            serverGetter = new System.Windows.Forms.Timer(_IteratorDefinition);
            expressionTokenizer = new System.Windows.Forms.Timer(_IteratorDefinition);
            _ObjectTokenizer = new System.Windows.Forms.Timer(_IteratorDefinition);
            m_MockTokenizer = new System.Windows.Forms.Timer(_IteratorDefinition);
            // The notify icon shows an entry in the taskbar notification area and gets a context
            // menu of its own below.
            m_IndexerTokenizer = new System.Windows.Forms.NotifyIcon(_IteratorDefinition);
            errorTokenizer = new System.Windows.Forms.ContextMenuStrip(_IteratorDefinition);
            m_ProductTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            // contextDefinition is used as a split container. The code below reads its Panel1 and
            // Panel2, sets FixedPanel, SplitterDistance, SplitterWidth and Panel1MinSize, and
            // brackets its setup with ISupportInitialize BeginInit and EndInit.
            contextDefinition = new MusicTagWinApp.Attributes.StrategyDefinitionAttribute();
            // The file dialogs are components without a container argument. They are configured
            // below and appear only when a handler shows them.
            _SystemDefinition = new System.Windows.Forms.OpenFileDialog();
            itemGetter = new System.Windows.Forms.ContextMenuStrip(_IteratorDefinition);
            m_RequestGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_AlgoGetter = new System.Windows.Forms.ToolStripMenuItem();
            authenticationGetter = new System.Windows.Forms.ToolStripMenuItem();
            _RegGetter = new System.Windows.Forms.ToolStripMenuItem();
            m_InstanceTokenizer = new System.Windows.Forms.ToolStripMenuItem();
            _InitializerGetter = new System.Windows.Forms.ToolStripMenuItem();
            serializerGetter = new System.Windows.Forms.ToolStripMenuItem();
            poolGetter = new System.Windows.Forms.ToolStripMenuItem();
            _ParserGetter = new System.Windows.Forms.ToolStripSeparator();
            m_ComparatorGetter = new System.Windows.Forms.ToolStripMenuItem();
            _RulesGetter = new System.Windows.Forms.SaveFileDialog();
            // One tooltip component serves every control. Tooltip texts are registered on it per
            // control with SetToolTip, and the controls themselves have no tooltip property.
            _ParamsGetter = new System.Windows.Forms.ToolTip(_IteratorDefinition);
            // Controls for the left editing column follow. Each tag field has a label, a row
            // panel, a combo box and one or two small buttons. The nesting comes later from
            // Controls.Add calls, not from the order of creation here.
            _DicGetter = new System.Windows.Forms.Button();
            _ResolverGetter = new System.Windows.Forms.Button();
            setterGetter = new System.Windows.Forms.Button();
            m_InitializerTokenizer = new System.Windows.Forms.Button();
            _DecoratorTokenizer = new System.Windows.Forms.FlowLayoutPanel();
            _PrinterTokenizer = new System.Windows.Forms.Label();
            definitionTokenizer = new System.Windows.Forms.FlowLayoutPanel();
            m_GetterTokenizer = new System.Windows.Forms.ComboBox();
            m_MerchantDefinition = new System.Windows.Forms.Label();
            m_AttrGetter = new System.Windows.Forms.FlowLayoutPanel();
            _ReaderDefinition = new System.Windows.Forms.ComboBox();
            valueDefinition = new System.Windows.Forms.Label();
            customerGetter = new System.Windows.Forms.FlowLayoutPanel();
            propertyDefinition = new System.Windows.Forms.ComboBox();
            _ThreadDefinition = new System.Windows.Forms.Label();
            _InfoGetter = new System.Windows.Forms.FlowLayoutPanel();
            _WrapperDefinition = new System.Windows.Forms.ComboBox();
            _FactoryTokenizer = new System.Windows.Forms.Label();
            m_ItemTokenizer = new System.Windows.Forms.FlowLayoutPanel();
            m_RequestTokenizer = new System.Windows.Forms.ComboBox();
            _TestsDefinition = new System.Windows.Forms.Label();
            _AdapterGetter = new System.Windows.Forms.FlowLayoutPanel();
            _WorkerDefinition = new System.Windows.Forms.ComboBox();
            _RefGetter = new System.Windows.Forms.Button();
            invocationDefinition = new System.Windows.Forms.Label();
            m_TokenizerGetter = new System.Windows.Forms.FlowLayoutPanel();
            m_PolicyDefinition = new System.Windows.Forms.ComboBox();
            m_FactoryGetter = new System.Windows.Forms.Button();
            _ClientGetter = new System.Windows.Forms.Button();
            m_ModelDefinition = new System.Windows.Forms.FlowLayoutPanel();
            m_ServerDefinition = new System.Windows.Forms.PictureBox();
            m_QueueDefinition = new System.Windows.Forms.FlowLayoutPanel();
            m_WatcherDefinition = new System.Windows.Forms.Label();
            helperDefinition = new System.Windows.Forms.Label();
            m_MapperDefinition = new System.Windows.Forms.Label();
            _TaskDefinition = new System.Windows.Forms.Label();
            databaseGetter = new System.Windows.Forms.CheckBox();
            consumerDefinition = new System.Windows.Forms.FlowLayoutPanel();
            m_StatusDefinition = new System.Windows.Forms.Button();
            m_ProcDefinition = new System.Windows.Forms.Label();
            _ValGetter = new System.Windows.Forms.Button();
            m_SystemGetter = new System.Windows.Forms.Panel();
            // _FacadeGetter is the large list on the right. Its settings below (View,
            // FullRowSelect, LabelEdit, HideSelection) and its events follow the ListView pattern,
            // and it fills the right panel above the two status strips.
            _FacadeGetter = new MusicTag.Maps.Param();
            // Two status strips: poolTokenizer holds the filter label, filter text box and filter
            // button, and _BaseGetter holds two counter labels with a separator between them.
            poolTokenizer = new System.Windows.Forms.StatusStrip();
            m_RulesTokenizer = new System.Windows.Forms.ToolStripStatusLabel();
            _AlgoTokenizer = new System.Windows.Forms.ToolStripTextBox();
            authenticationTokenizer = new System.Windows.Forms.ToolStripDropDownButton();
            _BaseGetter = new System.Windows.Forms.StatusStrip();
            specificationGetter = new System.Windows.Forms.ToolStripStatusLabel();
            m_AttributeGetter = new System.Windows.Forms.ToolStripSeparator();
            interpreterGetter = new System.Windows.Forms.ToolStripStatusLabel();
            _TaskGetter = new System.Windows.Forms.FlowLayoutPanel();
            m_ConsumerGetter = new System.Windows.Forms.Label();
            m_StatusGetter = new System.Windows.Forms.FlowLayoutPanel();
            m_ProcGetter = new System.Windows.Forms.ComboBox();
            m_ValTokenizer = new System.Windows.Forms.Button();
            m_TokenizerTokenizer = new System.Windows.Forms.Button();
            _PublisherGetter = new System.Windows.Forms.Button();
            m_ProcessDefinition = new System.Windows.Forms.FlowLayoutPanel();
            m_RepositoryDefinition = new System.Windows.Forms.Label();
            m_ObserverGetter = new System.Windows.Forms.FlowLayoutPanel();
            m_RegistryDefinition = new System.Windows.Forms.ComboBox();
            _TemplateDefinition = new System.Windows.Forms.Label();
            proxyGetter = new System.Windows.Forms.FlowLayoutPanel();
            methodDefinition = new System.Windows.Forms.ComboBox();
            m_PrototypeDefinition = new System.Windows.Forms.Label();
            strategyGetter = new System.Windows.Forms.Button();
            m_IndexerGetter = new System.Windows.Forms.FlowLayoutPanel();
            _CodeDefinition = new System.Windows.Forms.ComboBox();
            m_ErrorGetter = new System.Windows.Forms.Button();
            _BroadcasterDefinition = new System.Windows.Forms.Label();
            productGetter = new System.Windows.Forms.FlowLayoutPanel();
            _MessageDefinition = new System.Windows.Forms.ComboBox();
            instanceGetter = new System.Windows.Forms.Button();
            mapperGetter = new System.Windows.Forms.FlowLayoutPanel();
            // Layout is suspended on every container before any property is set. Adding children
            // and changing sizes then do not start a layout pass for each change. Each
            // SuspendLayout here has a matching ResumeLayout near the end. Suspension is counted,
            // so a missing resume would leave that container's automatic layout switched off.
            m_ContainerDefinition.SuspendLayout();
            connectionDefinition.SuspendLayout();
            itemGetter.SuspendLayout();
            _CandidateGetter.SuspendLayout();
            _ManagerGetter.SuspendLayout();
            errorTokenizer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)contextDefinition).BeginInit();
            // BeginInit, through the cast just above, opens the split container's batched setup;
            // the matching EndInit comes after its panels resume. A component that implements
            // ISupportInitialize may defer checks between related properties, such as
            // SplitterDistance against Panel1MinSize, until EndInit.
            contextDefinition.Panel1.SuspendLayout();
            contextDefinition.Panel2.SuspendLayout();
            contextDefinition.SuspendLayout();
            m_ProcessDefinition.SuspendLayout();
            m_ObserverGetter.SuspendLayout();
            proxyGetter.SuspendLayout();
            m_IndexerGetter.SuspendLayout();
            productGetter.SuspendLayout();
            mapperGetter.SuspendLayout();
            _TaskGetter.SuspendLayout();
            m_StatusGetter.SuspendLayout();
            _DecoratorTokenizer.SuspendLayout();
            definitionTokenizer.SuspendLayout();
            m_AttrGetter.SuspendLayout();
            customerGetter.SuspendLayout();
            _InfoGetter.SuspendLayout();
            m_ItemTokenizer.SuspendLayout();
            _AdapterGetter.SuspendLayout();
            m_TokenizerGetter.SuspendLayout();
            m_ModelDefinition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_ServerDefinition).BeginInit();
            // The picture box gets the same BeginInit/EndInit bracket, through the cast just
            // above.
            m_QueueDefinition.SuspendLayout();
            consumerDefinition.SuspendLayout();
            poolTokenizer.SuspendLayout();
            _BaseGetter.SuspendLayout();
            // The form itself is suspended last, so no outer layout runs while any child is
            // configured. It is also resumed last, and its final PerformLayout positions
            // everything in one pass.
            this.SuspendLayout();
            // Every tag combo box is 140 pixels wide with Margin 0, so it sits exactly at (0, 0)
            // inside its row panel. The companion button then starts at x 145, after a 5-pixel
            // left margin.
            _WorkerDefinition.FormattingEnabled = true;
            _WorkerDefinition.Location = new System.Drawing.Point(0, 0);
            _WorkerDefinition.Margin = new System.Windows.Forms.Padding(0);
            // The Name string, here "cbComment", is the control's runtime Name and differs from
            // the field name _WorkerDefinition. Lookups by Name and resource keys use the string,
            // not the field.
            _WorkerDefinition.Name = "cbComment";
            _WorkerDefinition.Size = new System.Drawing.Size(140, 22);
            // TabIndex orders focus only among controls with the same parent. cbComment's 21 is
            // compared with its sibling btnEComment (22) inside panelComment, not with the 21 of
            // lblLyric in the outer column.
            _WorkerDefinition.TabIndex = 21;
            // These locations match what the outer flow layout computes. Each field row takes 52
            // pixels of height: label top margin 6, label 14, panel top margin 6, panel 23, panel
            // bottom margin 3. Starting from Comment's label at 482, Lyric's label lands at 482 +
            // 52 = 534, and its panel at 534 + 14 + 6 = 554.
            invocationDefinition.AutoSize = true;
            invocationDefinition.Location = new System.Drawing.Point(18, 534);
            invocationDefinition.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            invocationDefinition.Name = "lblLyric";
            invocationDefinition.Size = new System.Drawing.Size(39, 14);
            invocationDefinition.TabIndex = 21;
            invocationDefinition.Text = "Lyric: ";
            // The lyric row holds three controls: the combo box, a "..." button at x 145 and an
            // "A" button at x 180 (145 + 30 wide + 5 margin). The row ends at 210 pixels, inside
            // the panel's 284.
            m_TokenizerGetter.Controls.Add(this.m_PolicyDefinition);
            m_TokenizerGetter.Controls.Add(this.m_FactoryGetter);
            m_TokenizerGetter.Controls.Add(this._ClientGetter);
            // x 18 is the outer column's padding of 15 plus the panel's left margin of 3, and the
            // same holds for every label and row panel in the column.
            m_TokenizerGetter.Location = new System.Drawing.Point(18, 554);
            m_TokenizerGetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            m_TokenizerGetter.Name = "panelLyric";
            m_TokenizerGetter.Size = new System.Drawing.Size(284, 23);
            m_TokenizerGetter.TabIndex = 37;
            m_PolicyDefinition.FormattingEnabled = true;
            m_PolicyDefinition.Location = new System.Drawing.Point(0, 0);
            m_PolicyDefinition.Margin = new System.Windows.Forms.Padding(0);
            m_PolicyDefinition.Name = "cbLyric";
            m_PolicyDefinition.Size = new System.Drawing.Size(140, 22);
            m_PolicyDefinition.TabIndex = 23;
            // The picture area uses a top margin of 15 instead of 6, so it starts lower than a
            // field row would: 554 + 23 + 3 + 15 = 595. Its ControlLight background shows wherever
            // its two children leave space.
            m_ModelDefinition.BackColor = System.Drawing.SystemColors.ControlLight;
            m_ModelDefinition.Controls.Add(this.m_ServerDefinition);
            m_ModelDefinition.Controls.Add(this.m_QueueDefinition);
            m_ModelDefinition.Location = new System.Drawing.Point(18, 595);
            m_ModelDefinition.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            m_ModelDefinition.Name = "panelPicture";
            m_ModelDefinition.Size = new System.Drawing.Size(284, 163);
            m_ModelDefinition.TabIndex = 37;
            // The picture box takes a 163-pixel square at the left of the picture area.
            // CenterImage draws the image at its own size, centred, and clips whatever is larger
            // than the box.
            m_ServerDefinition.BackColor = System.Drawing.SystemColors.Window;
            m_ServerDefinition.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_ServerDefinition.Location = new System.Drawing.Point(0, 0);
            m_ServerDefinition.Margin = new System.Windows.Forms.Padding(0);
            m_ServerDefinition.Name = "picBoxPicture";
            m_ServerDefinition.Size = new System.Drawing.Size(163, 163);
            m_ServerDefinition.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // The track column stacks its label above a sub-panel because FlowDirection is
            // TopDown. Two such 142-wide columns, track at x 0 and disc at x 142, fill the
            // 284-wide row exactly.
            _TaskGetter.Controls.Add(this.m_ConsumerGetter);
            _TaskGetter.Controls.Add(this.m_StatusGetter);
            _TaskGetter.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            _TaskGetter.Location = new System.Drawing.Point(0, 0);
            _TaskGetter.Margin = new System.Windows.Forms.Padding(0);
            _TaskGetter.Name = "panelTrack1";
            _TaskGetter.Size = new System.Drawing.Size(142, 43);
            _TaskGetter.TabIndex = 40;
            // The disc column mirrors the track column, starting at x 142.
            _DecoratorTokenizer.Controls.Add(this._PrinterTokenizer);
            _DecoratorTokenizer.Controls.Add(this.definitionTokenizer);
            _DecoratorTokenizer.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            _DecoratorTokenizer.Location = new System.Drawing.Point(142, 0);
            _DecoratorTokenizer.Margin = new System.Windows.Forms.Padding(0);
            _DecoratorTokenizer.Name = "panelDisc1";
            _DecoratorTokenizer.Size = new System.Drawing.Size(142, 43);
            _DecoratorTokenizer.TabIndex = 41;
            _PrinterTokenizer.AutoSize = true;
            _PrinterTokenizer.Location = new System.Drawing.Point(0, 0);
            _PrinterTokenizer.Margin = new System.Windows.Forms.Padding(0);
            _PrinterTokenizer.Name = "lblDisc";
            _PrinterTokenizer.Size = new System.Drawing.Size(36, 14);
            _PrinterTokenizer.TabIndex = 32;
            _PrinterTokenizer.Text = "Disc: ";
            // The disc combo box is 127 wide. The button beside it is 0 wide and hidden, so the
            // combo box uses the column alone and leaves 15 pixels free.
            definitionTokenizer.Controls.Add(this.m_GetterTokenizer);
            definitionTokenizer.Controls.Add(this.m_TokenizerTokenizer);
            definitionTokenizer.Location = new System.Drawing.Point(0, 20);
            definitionTokenizer.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            definitionTokenizer.Name = "panelDisc";
            definitionTokenizer.Size = new System.Drawing.Size(142, 23);
            definitionTokenizer.TabIndex = 33;
            m_GetterTokenizer.FormattingEnabled = true;
            m_GetterTokenizer.Location = new System.Drawing.Point(0, 0);
            m_GetterTokenizer.Margin = new System.Windows.Forms.Padding(0);
            m_GetterTokenizer.Name = "cbDisc";
            m_GetterTokenizer.Size = new System.Drawing.Size(127, 22);
            m_GetterTokenizer.TabIndex = 11;
            // Genre's label is 274 because the row above it is the 42-pixel track/disc panel: 223
            // + 42 + 3 + 6 = 274. That is 51 pixels after the Year panel's top instead of the
            // usual 52.
            m_MerchantDefinition.AutoSize = true;
            m_MerchantDefinition.Location = new System.Drawing.Point(18, 274);
            m_MerchantDefinition.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            m_MerchantDefinition.Name = "lblGenre";
            m_MerchantDefinition.Size = new System.Drawing.Size(48, 14);
            m_MerchantDefinition.TabIndex = 12;
            m_MerchantDefinition.Text = "Genre: ";
            // From Genre onward the rows return to the regular 52-pixel pitch: Genre's panel at
            // 294, Albumartist's label at 326, Composer's at 378, Lyricist's at 430.
            m_AttrGetter.Controls.Add(this._ReaderDefinition);
            m_AttrGetter.Controls.Add(this._PublisherGetter);
            m_AttrGetter.Location = new System.Drawing.Point(18, 294);
            m_AttrGetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            m_AttrGetter.Name = "panelGenre";
            m_AttrGetter.Size = new System.Drawing.Size(284, 23);
            m_AttrGetter.TabIndex = 32;
            _ReaderDefinition.FormattingEnabled = true;
            _ReaderDefinition.Location = new System.Drawing.Point(0, 0);
            _ReaderDefinition.Margin = new System.Windows.Forms.Padding(0);
            _ReaderDefinition.Name = "cbGenre";
            _ReaderDefinition.Size = new System.Drawing.Size(140, 22);
            _ReaderDefinition.TabIndex = 13;
            valueDefinition.AutoSize = true;
            valueDefinition.Location = new System.Drawing.Point(18, 326);
            valueDefinition.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            valueDefinition.Name = "lblAlbumartist";
            valueDefinition.Size = new System.Drawing.Size(76, 14);
            valueDefinition.TabIndex = 14;
            valueDefinition.Text = "Albumartist: ";
            customerGetter.Controls.Add(this.propertyDefinition);
            customerGetter.Controls.Add(this._ResolverGetter);
            customerGetter.Location = new System.Drawing.Point(18, 346);
            customerGetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            customerGetter.Name = "panelAlbumartist";
            customerGetter.Size = new System.Drawing.Size(284, 23);
            customerGetter.TabIndex = 33;
            propertyDefinition.FormattingEnabled = true;
            propertyDefinition.Location = new System.Drawing.Point(0, 0);
            propertyDefinition.Margin = new System.Windows.Forms.Padding(0);
            propertyDefinition.Name = "cbAlbumartist";
            propertyDefinition.Size = new System.Drawing.Size(140, 22);
            propertyDefinition.TabIndex = 15;
            _ThreadDefinition.AutoSize = true;
            _ThreadDefinition.Location = new System.Drawing.Point(18, 378);
            _ThreadDefinition.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _ThreadDefinition.Name = "lblComposer";
            _ThreadDefinition.Size = new System.Drawing.Size(69, 14);
            _ThreadDefinition.TabIndex = 16;
            _ThreadDefinition.Text = "Composer: ";
            _InfoGetter.Controls.Add(this._WrapperDefinition);
            _InfoGetter.Controls.Add(this.setterGetter);
            _InfoGetter.Location = new System.Drawing.Point(18, 398);
            _InfoGetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            _InfoGetter.Name = "panelComposer";
            _InfoGetter.Size = new System.Drawing.Size(284, 23);
            _InfoGetter.TabIndex = 34;
            _WrapperDefinition.FormattingEnabled = true;
            _WrapperDefinition.Location = new System.Drawing.Point(0, 0);
            _WrapperDefinition.Margin = new System.Windows.Forms.Padding(0);
            _WrapperDefinition.Name = "cbComposer";
            _WrapperDefinition.Size = new System.Drawing.Size(140, 22);
            _WrapperDefinition.TabIndex = 17;
            // Lyricist's label at 430 is 378 + 52, continuing the regular row pitch from Composer.
            _FactoryTokenizer.AutoSize = true;
            _FactoryTokenizer.Location = new System.Drawing.Point(18, 430);
            _FactoryTokenizer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _FactoryTokenizer.Name = "lblLyricist";
            _FactoryTokenizer.Size = new System.Drawing.Size(51, 14);
            _FactoryTokenizer.TabIndex = 39;
            _FactoryTokenizer.Text = "Lyricist: ";
            m_ItemTokenizer.Controls.Add(this.m_RequestTokenizer);
            m_ItemTokenizer.Controls.Add(this.m_InitializerTokenizer);
            m_ItemTokenizer.Location = new System.Drawing.Point(18, 450);
            m_ItemTokenizer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            m_ItemTokenizer.Name = "panelLyricist";
            m_ItemTokenizer.Size = new System.Drawing.Size(284, 23);
            m_ItemTokenizer.TabIndex = 35;
            m_RequestTokenizer.FormattingEnabled = true;
            m_RequestTokenizer.Location = new System.Drawing.Point(0, 0);
            m_RequestTokenizer.Margin = new System.Windows.Forms.Padding(0);
            m_RequestTokenizer.Name = "cbLyricist";
            m_RequestTokenizer.Size = new System.Drawing.Size(140, 22);
            m_RequestTokenizer.TabIndex = 19;
            // Comment's label at 482 continues the same 52-pixel pitch.
            _TestsDefinition.AutoSize = true;
            _TestsDefinition.Location = new System.Drawing.Point(18, 482);
            _TestsDefinition.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _TestsDefinition.Name = "lblComment";
            _TestsDefinition.Size = new System.Drawing.Size(68, 14);
            _TestsDefinition.TabIndex = 18;
            _TestsDefinition.Text = "Comment: ";
            _AdapterGetter.Controls.Add(this._WorkerDefinition);
            _AdapterGetter.Controls.Add(this._RefGetter);
            _AdapterGetter.Location = new System.Drawing.Point(18, 502);
            _AdapterGetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            _AdapterGetter.Name = "panelComment";
            _AdapterGetter.Size = new System.Drawing.Size(284, 23);
            _AdapterGetter.TabIndex = 36;
            // Each "A" button sits right of its combo box at x 145 and is 30 by 23, the same
            // height as its row panel.
            _RefGetter.Location = new System.Drawing.Point(145, 0);
            _RefGetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _RefGetter.Name = "btnEComment";
            _RefGetter.Size = new System.Drawing.Size(30, 23);
            _RefGetter.TabIndex = 22;
            _RefGetter.Text = "A";
            // SetToolTip registers the text on the shared tooltip component, keyed by this button.
            // Every "A" button gets the same "Character Set" text.
            _ParamsGetter.SetToolTip(this._RefGetter, "Character Set");
            _RefGetter.UseVisualStyleBackColor = true;
            // The lyric row's "..." button sits where the other rows put their "A" button, and the
            // lyric "A" button moves to x 180.
            m_FactoryGetter.Location = new System.Drawing.Point(145, 0);
            m_FactoryGetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            m_FactoryGetter.Name = "btnLyric";
            m_FactoryGetter.Size = new System.Drawing.Size(30, 23);
            m_FactoryGetter.TabIndex = 24;
            m_FactoryGetter.Text = "...";
            _ParamsGetter.SetToolTip(this.m_FactoryGetter, "Edit lyric");
            m_FactoryGetter.UseVisualStyleBackColor = true;
            // Among the row-panel buttons, this one is the only one that gets a Click handler in
            // this method, SetRequest.
            m_FactoryGetter.Click += new System.EventHandler(SetRequest);
            _ClientGetter.Location = new System.Drawing.Point(180, 0);
            _ClientGetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _ClientGetter.Name = "btnELyric";
            _ClientGetter.Size = new System.Drawing.Size(30, 23);
            _ClientGetter.TabIndex = 25;
            _ClientGetter.Text = "A";
            _ParamsGetter.SetToolTip(this._ClientGetter, "Character Set");
            _ClientGetter.UseVisualStyleBackColor = true;
            // The Overwrite check box sits under the four info labels at y 88: the last label's
            // top 63 + 20 height + the check box's top margin 5.
            databaseGetter.AutoSize = true;
            databaseGetter.Location = new System.Drawing.Point(3, 88);
            databaseGetter.Margin = new System.Windows.Forms.Padding(0, 5, 0, 3);
            databaseGetter.Name = "cbOverwritePicture";
            databaseGetter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            databaseGetter.Size = new System.Drawing.Size(80, 18);
            databaseGetter.TabIndex = 30;
            databaseGetter.Text = "Overwrite";
            _ParamsGetter.SetToolTip(this.databaseGetter, "Overwrite existing image when adding");
            databaseGetter.UseVisualStyleBackColor = true;
            // CheckedChanged fires on every change of Checked, whether by a click or by code that
            // sets the property. A handler that sets Checked itself would therefore be called
            // again.
            databaseGetter.CheckedChanged += new System.EventHandler(RestartInitializer);
            // TabStop false keeps the picture box out of keyboard tab order.
            m_ServerDefinition.TabIndex = 24;
            m_ServerDefinition.TabStop = false;
            // MouseUp fires for every mouse button, and SelectRequest has to read the button from
            // MouseEventArgs.
            m_ServerDefinition.MouseUp += new System.Windows.Forms.MouseEventHandler(SelectRequest);
            // The info panel stacks four labels and the Overwrite check box in one top-down
            // column. WrapContents false stops them from wrapping into a second column when the
            // height runs short.
            m_QueueDefinition.Controls.Add(this.m_WatcherDefinition);
            m_QueueDefinition.Controls.Add(this.helperDefinition);
            m_QueueDefinition.Controls.Add(this.m_MapperDefinition);
            m_QueueDefinition.Controls.Add(this._TaskDefinition);
            m_QueueDefinition.Controls.Add(this.databaseGetter);
            // Inside the picture area's flow layout it follows the 163-pixel picture box, so it
            // starts at x 163. Its width of 121 is 284 − 163, and Dock Fill in a flow layout
            // stretches it to the row height of 163.
            m_QueueDefinition.Dock = System.Windows.Forms.DockStyle.Fill;
            m_QueueDefinition.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            m_QueueDefinition.Location = new System.Drawing.Point(163, 0);
            m_QueueDefinition.Margin = new System.Windows.Forms.Padding(0);
            m_QueueDefinition.Name = "flowLayoutPanel2";
            m_QueueDefinition.Padding = new System.Windows.Forms.Padding(3);
            m_QueueDefinition.Size = new System.Drawing.Size(121, 163);
            m_QueueDefinition.TabIndex = 21;
            m_QueueDefinition.WrapContents = false;
            // Any change in the info panel's size, including the first layout, raises SizeChanged
            // and calls CalculateItem.
            m_QueueDefinition.SizeChanged += new System.EventHandler(CalculateItem);
            m_QueueDefinition.SetFlowBreak(this.m_WatcherDefinition, true);
            // Each info label is 115 wide, the panel's 121 minus its padding of 3 on each side,
            // with text centred. No Text is set for these labels here.
            m_WatcherDefinition.Location = new System.Drawing.Point(6, 3);
            m_WatcherDefinition.Name = "lblPicMimeType";
            m_WatcherDefinition.Size = new System.Drawing.Size(115, 20);
            m_WatcherDefinition.TabIndex = 0;
            m_WatcherDefinition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            m_QueueDefinition.SetFlowBreak(this.helperDefinition, true);
            helperDefinition.Location = new System.Drawing.Point(6, 23);
            helperDefinition.Name = "lblPicRatio";
            helperDefinition.Size = new System.Drawing.Size(115, 20);
            helperDefinition.TabIndex = 1;
            helperDefinition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            m_QueueDefinition.SetFlowBreak(this.m_MapperDefinition, true);
            m_MapperDefinition.Location = new System.Drawing.Point(6, 43);
            m_MapperDefinition.Name = "lblPicSize";
            m_MapperDefinition.Size = new System.Drawing.Size(115, 20);
            m_MapperDefinition.TabIndex = 2;
            m_MapperDefinition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            m_QueueDefinition.SetFlowBreak(this._TaskDefinition, true);
            _TaskDefinition.Location = new System.Drawing.Point(6, 63);
            _TaskDefinition.Name = "lblPicType";
            _TaskDefinition.Size = new System.Drawing.Size(115, 20);
            _TaskDefinition.TabIndex = 3;
            _TaskDefinition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // The navigation row (previous button, index label, next button) starts hidden. Flow
            // layout skips invisible controls, so while it is hidden the dummy panel below moves
            // up by 35 pixels (3 + 29 + 3). It would sit at 764 = 595 + 163 + 3 + 3 when shown,
            // and AutoSize lets it grow to fit its three children.
            consumerDefinition.AutoSize = true;
            consumerDefinition.Controls.Add(this.m_StatusDefinition);
            consumerDefinition.Controls.Add(this.m_ProcDefinition);
            consumerDefinition.Controls.Add(this._ValGetter);
            consumerDefinition.Location = new System.Drawing.Point(18, 764);
            consumerDefinition.Name = "flowLayoutPanel3";
            consumerDefinition.Size = new System.Drawing.Size(168, 29);
            consumerDefinition.TabIndex = 24;
            consumerDefinition.Visible = false;
            // The "<" button calls CreateRequest and the ">" button calls SetupRequest, with the
            // index label between them.
            m_StatusDefinition.Location = new System.Drawing.Point(3, 3);
            m_StatusDefinition.Name = "btnPrePic";
            m_StatusDefinition.Size = new System.Drawing.Size(30, 23);
            m_StatusDefinition.TabIndex = 0;
            m_StatusDefinition.Text = "<";
            m_StatusDefinition.UseVisualStyleBackColor = true;
            m_StatusDefinition.Click += new System.EventHandler(CreateRequest);
            // The index label starts at "1/1" and is 90 wide so that longer counts still fit
            // between the two 30-pixel buttons.
            m_ProcDefinition.Location = new System.Drawing.Point(39, 3);
            m_ProcDefinition.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            m_ProcDefinition.Name = "lblPicIdx";
            m_ProcDefinition.Size = new System.Drawing.Size(90, 23);
            m_ProcDefinition.TabIndex = 1;
            m_ProcDefinition.Text = "1/1";
            m_ProcDefinition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            _ValGetter.Location = new System.Drawing.Point(135, 3);
            _ValGetter.Name = "btnNextPic";
            _ValGetter.Size = new System.Drawing.Size(30, 23);
            _ValGetter.TabIndex = 2;
            _ValGetter.Text = ">";
            _ValGetter.UseVisualStyleBackColor = true;
            _ValGetter.Click += new System.EventHandler(SetupRequest);
            // This strip sets the same Tahoma 9-point font as the form explicitly.
            _BaseGetter.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Items appear in array order: the fixed-width label, the separator, then the
            // auto-sized label.
            _BaseGetter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { specificationGetter, m_AttributeGetter, interpreterGetter });
            // y 833 is the bottom of the right panel: 856 − 23.
            _BaseGetter.Location = new System.Drawing.Point(0, 833);
            _BaseGetter.Name = "statusStrip1";
            _BaseGetter.Size = new System.Drawing.Size(1263, 23);
            _BaseGetter.TabIndex = 1;
            _BaseGetter.Text = "statusStrip1";
            // AutoSize false keeps this label at a fixed 190 pixels, so the separator does not
            // shift when its text length changes. The other label auto-sizes.
            specificationGetter.AutoSize = false;
            specificationGetter.Name = "seledFilesToolStripStatusLabel";
            specificationGetter.Size = new System.Drawing.Size(190, 18);
            specificationGetter.Text = "0 (00:00:00 0Byte) ";
            specificationGetter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The separator's background is set to the system Control colour.
            m_AttributeGetter.BackColor = System.Drawing.SystemColors.Control;
            m_AttributeGetter.Name = "toolSeparator1";
            m_AttributeGetter.Size = new System.Drawing.Size(6, 23);
            // This label keeps AutoSize, so its width follows its text, and Size here holds only
            // its first measured value.
            interpreterGetter.Name = "allFilesToolStripStatusLabel";
            interpreterGetter.Size = new System.Drawing.Size(118, 18);
            interpreterGetter.Text = "0 (00:00:00 0Byte) ";
            interpreterGetter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // The track combo box uses the same 127 width as the disc combo box, leaving the rest
            // of its 142-pixel column empty.
            m_ProcGetter.FormattingEnabled = true;
            m_ProcGetter.Location = new System.Drawing.Point(0, 0);
            m_ProcGetter.Margin = new System.Windows.Forms.Padding(0);
            m_ProcGetter.Name = "cbTrack";
            m_ProcGetter.Size = new System.Drawing.Size(127, 22);
            m_ProcGetter.TabIndex = 9;
            m_StatusGetter.Controls.Add(this.m_ProcGetter);
            m_StatusGetter.Controls.Add(this.m_ValTokenizer);
            m_StatusGetter.Location = new System.Drawing.Point(0, 20);
            m_StatusGetter.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            m_StatusGetter.Name = "panelTrack";
            m_StatusGetter.Size = new System.Drawing.Size(142, 23);
            m_StatusGetter.TabIndex = 32;
            // This button is 0 wide and hidden, so it takes no space next to the track combo box
            // even though its location is set.
            m_ValTokenizer.Location = new System.Drawing.Point(127, 0);
            m_ValTokenizer.Margin = new System.Windows.Forms.Padding(0);
            m_ValTokenizer.Name = "btnETrack";
            m_ValTokenizer.Size = new System.Drawing.Size(0, 23);
            m_ValTokenizer.TabIndex = 10;
            m_ValTokenizer.Text = "A";
            _ParamsGetter.SetToolTip(this.m_ValTokenizer, "Character Set");
            m_ValTokenizer.UseVisualStyleBackColor = true;
            m_ValTokenizer.Visible = false;
            // The disc column's button is set up the same way: 0 wide, hidden, at x 127.
            m_TokenizerTokenizer.Location = new System.Drawing.Point(127, 0);
            m_TokenizerTokenizer.Margin = new System.Windows.Forms.Padding(0);
            m_TokenizerTokenizer.Name = "btnEDisc";
            m_TokenizerTokenizer.Size = new System.Drawing.Size(0, 23);
            m_TokenizerTokenizer.TabIndex = 12;
            m_TokenizerTokenizer.Text = "A";
            _ParamsGetter.SetToolTip(this.m_TokenizerTokenizer, "Character Set");
            m_TokenizerTokenizer.UseVisualStyleBackColor = true;
            m_TokenizerTokenizer.Visible = false;
            // The Genre, Albumartist, Composer and Lyricist rows each get an "A" button with
            // identical placement and tooltip.
            _PublisherGetter.Location = new System.Drawing.Point(145, 0);
            _PublisherGetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _PublisherGetter.Name = "btnEGenre";
            _PublisherGetter.Size = new System.Drawing.Size(30, 23);
            _PublisherGetter.TabIndex = 14;
            _PublisherGetter.Text = "A";
            _ParamsGetter.SetToolTip(this._PublisherGetter, "Character Set");
            _PublisherGetter.UseVisualStyleBackColor = true;
            _ResolverGetter.Location = new System.Drawing.Point(145, 0);
            _ResolverGetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _ResolverGetter.Name = "btnEAlbumartist";
            _ResolverGetter.Size = new System.Drawing.Size(30, 23);
            _ResolverGetter.TabIndex = 16;
            _ResolverGetter.Text = "A";
            _ParamsGetter.SetToolTip(this._ResolverGetter, "Character Set");
            _ResolverGetter.UseVisualStyleBackColor = true;
            setterGetter.Location = new System.Drawing.Point(145, 0);
            setterGetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            setterGetter.Name = "btnEComposer";
            setterGetter.Size = new System.Drawing.Size(30, 23);
            setterGetter.TabIndex = 18;
            setterGetter.Text = "A";
            _ParamsGetter.SetToolTip(this.setterGetter, "Character Set");
            setterGetter.UseVisualStyleBackColor = true;
            m_InitializerTokenizer.Location = new System.Drawing.Point(145, 0);
            m_InitializerTokenizer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            m_InitializerTokenizer.Name = "btnELyricist";
            m_InitializerTokenizer.Size = new System.Drawing.Size(30, 23);
            m_InitializerTokenizer.TabIndex = 20;
            m_InitializerTokenizer.Text = "A";
            _ParamsGetter.SetToolTip(this.m_InitializerTokenizer, "Character Set");
            m_InitializerTokenizer.UseVisualStyleBackColor = true;
            // The left column scrolls when its content is taller than its visible height. By the
            // positions recorded here the last control ends at 816, plus 15 of padding gives 831.
            // A column shorter than that shows a vertical scrollbar.
            m_ProcessDefinition.AutoScroll = true;
            m_ProcessDefinition.BackColor = System.Drawing.SystemColors.Control;
            // Controls.Add order is the visual top-to-bottom order in this top-down flow. To move
            // a field row, move both its label and its panel here; changing their Location values
            // has no effect.
            m_ProcessDefinition.Controls.Add(this.m_RepositoryDefinition);
            m_ProcessDefinition.Controls.Add(this.m_ObserverGetter);
            m_ProcessDefinition.Controls.Add(this._TemplateDefinition);
            m_ProcessDefinition.Controls.Add(this.proxyGetter);
            m_ProcessDefinition.Controls.Add(this.m_PrototypeDefinition);
            m_ProcessDefinition.Controls.Add(this.m_IndexerGetter);
            m_ProcessDefinition.Controls.Add(this._BroadcasterDefinition);
            m_ProcessDefinition.Controls.Add(this.productGetter);
            m_ProcessDefinition.Controls.Add(this.mapperGetter);
            m_ProcessDefinition.Controls.Add(this.m_MerchantDefinition);
            m_ProcessDefinition.Controls.Add(this.m_AttrGetter);
            m_ProcessDefinition.Controls.Add(this.valueDefinition);
            m_ProcessDefinition.Controls.Add(this.customerGetter);
            m_ProcessDefinition.Controls.Add(this._ThreadDefinition);
            m_ProcessDefinition.Controls.Add(this._InfoGetter);
            m_ProcessDefinition.Controls.Add(this._FactoryTokenizer);
            m_ProcessDefinition.Controls.Add(this.m_ItemTokenizer);
            m_ProcessDefinition.Controls.Add(this._TestsDefinition);
            m_ProcessDefinition.Controls.Add(this._AdapterGetter);
            m_ProcessDefinition.Controls.Add(this.invocationDefinition);
            m_ProcessDefinition.Controls.Add(this.m_TokenizerGetter);
            m_ProcessDefinition.Controls.Add(this.m_ModelDefinition);
            m_ProcessDefinition.Controls.Add(this.consumerDefinition);
            m_ProcessDefinition.Controls.Add(this.m_SystemGetter);
            // The column fills Panel1 of the split container and is as wide as the fixed splitter
            // position of 320.
            m_ProcessDefinition.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ProcessDefinition.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            m_ProcessDefinition.Location = new System.Drawing.Point(0, 0);
            m_ProcessDefinition.Margin = new System.Windows.Forms.Padding(0);
            m_ProcessDefinition.Name = "flowLayoutPanel1";
            // Padding 15 leaves row panels 320 − 15·2 − 3·2 = 284 pixels wide, which is why every
            // row panel below is 284 wide.
            m_ProcessDefinition.Padding = new System.Windows.Forms.Padding(15);
            m_ProcessDefinition.Size = new System.Drawing.Size(320, 856);
            m_ProcessDefinition.TabIndex = 0;
            m_ProcessDefinition.WrapContents = false;
            // Each resize of the column, such as when the splitter moves or the window changes
            // height, calls DefineItem.
            m_ProcessDefinition.SizeChanged += new System.EventHandler(DefineItem);
            // Title's label is the first control in the column, at (18, 15): padding 15 on both
            // axes, plus the label's left margin of 3 and its top margin of 0.
            m_RepositoryDefinition.AutoSize = true;
            m_RepositoryDefinition.Location = new System.Drawing.Point(18, 15);
            m_RepositoryDefinition.Name = "lblTitle";
            m_RepositoryDefinition.Size = new System.Drawing.Size(39, 14);
            m_RepositoryDefinition.TabIndex = 0;
            m_RepositoryDefinition.Text = "Title: ";
            // Title's panel at y 35: 15 + 14 label height + 6 top margin. Artist's label then
            // lands at 35 + 23 + 3 + 6 = 67.
            m_ObserverGetter.Controls.Add(this.m_RegistryDefinition);
            m_ObserverGetter.Controls.Add(this.strategyGetter);
            m_ObserverGetter.Location = new System.Drawing.Point(18, 35);
            m_ObserverGetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            m_ObserverGetter.Name = "panelTitle";
            m_ObserverGetter.Size = new System.Drawing.Size(284, 23);
            m_ObserverGetter.TabIndex = 26;
            m_RegistryDefinition.FormattingEnabled = true;
            m_RegistryDefinition.Location = new System.Drawing.Point(0, 0);
            m_RegistryDefinition.Margin = new System.Windows.Forms.Padding(0);
            m_RegistryDefinition.Name = "cbTitle";
            m_RegistryDefinition.Size = new System.Drawing.Size(140, 22);
            m_RegistryDefinition.TabIndex = 1;
            _TemplateDefinition.AutoSize = true;
            _TemplateDefinition.Location = new System.Drawing.Point(18, 67);
            _TemplateDefinition.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _TemplateDefinition.Name = "lblArtist";
            _TemplateDefinition.Size = new System.Drawing.Size(44, 14);
            _TemplateDefinition.TabIndex = 2;
            _TemplateDefinition.Text = "Artist: ";
            proxyGetter.Controls.Add(this.methodDefinition);
            proxyGetter.Controls.Add(this._DicGetter);
            proxyGetter.Location = new System.Drawing.Point(18, 87);
            proxyGetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            proxyGetter.Name = "panelArtist";
            proxyGetter.Size = new System.Drawing.Size(284, 23);
            proxyGetter.TabIndex = 27;
            methodDefinition.FormattingEnabled = true;
            methodDefinition.Location = new System.Drawing.Point(0, 0);
            methodDefinition.Margin = new System.Windows.Forms.Padding(0);
            methodDefinition.Name = "cbArtist";
            methodDefinition.Size = new System.Drawing.Size(140, 22);
            methodDefinition.TabIndex = 3;
            m_PrototypeDefinition.AutoSize = true;
            m_PrototypeDefinition.Location = new System.Drawing.Point(18, 119);
            m_PrototypeDefinition.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            m_PrototypeDefinition.Name = "lblAlbum";
            m_PrototypeDefinition.Size = new System.Drawing.Size(49, 14);
            m_PrototypeDefinition.TabIndex = 4;
            m_PrototypeDefinition.Text = "Album: ";
            // Title's "A" button follows the same pattern as the other rows: x 145, 30 by 23, and
            // the "Character Set" tooltip.
            strategyGetter.Location = new System.Drawing.Point(145, 0);
            strategyGetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            strategyGetter.Name = "btnETitle";
            strategyGetter.Size = new System.Drawing.Size(30, 23);
            strategyGetter.TabIndex = 2;
            strategyGetter.Text = "A";
            _ParamsGetter.SetToolTip(this.strategyGetter, "Character Set");
            strategyGetter.UseVisualStyleBackColor = true;
            _DicGetter.Location = new System.Drawing.Point(145, 0);
            _DicGetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _DicGetter.Name = "btnEArtist";
            _DicGetter.Size = new System.Drawing.Size(30, 23);
            _DicGetter.TabIndex = 4;
            _DicGetter.Text = "A";
            _ParamsGetter.SetToolTip(this._DicGetter, "Character Set");
            _DicGetter.UseVisualStyleBackColor = true;
            // Album's panel at 139 and Year's label at 171 continue the 52-pixel pitch from Title
            // and Artist.
            m_IndexerGetter.Controls.Add(this._CodeDefinition);
            m_IndexerGetter.Controls.Add(this.m_ErrorGetter);
            m_IndexerGetter.Location = new System.Drawing.Point(18, 139);
            m_IndexerGetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            m_IndexerGetter.Name = "panelAlbum";
            m_IndexerGetter.Size = new System.Drawing.Size(284, 23);
            m_IndexerGetter.TabIndex = 28;
            _CodeDefinition.FormattingEnabled = true;
            _CodeDefinition.Location = new System.Drawing.Point(0, 0);
            _CodeDefinition.Margin = new System.Windows.Forms.Padding(0);
            _CodeDefinition.Name = "cbAlbum";
            _CodeDefinition.Size = new System.Drawing.Size(140, 22);
            _CodeDefinition.TabIndex = 5;
            m_ErrorGetter.Location = new System.Drawing.Point(145, 0);
            m_ErrorGetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            m_ErrorGetter.Name = "btnEAlbum";
            m_ErrorGetter.Size = new System.Drawing.Size(30, 23);
            m_ErrorGetter.TabIndex = 6;
            m_ErrorGetter.Text = "A";
            _ParamsGetter.SetToolTip(this.m_ErrorGetter, "Character Set");
            m_ErrorGetter.UseVisualStyleBackColor = true;
            // Year's label at 171 leads to Year's panel at 191, and the track/disc panel follows
            // at 191 + 23 + 3 + 6 = 223.
            _BroadcasterDefinition.AutoSize = true;
            _BroadcasterDefinition.Location = new System.Drawing.Point(18, 171);
            _BroadcasterDefinition.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            _BroadcasterDefinition.Name = "lblYear";
            _BroadcasterDefinition.Size = new System.Drawing.Size(40, 14);
            _BroadcasterDefinition.TabIndex = 6;
            _BroadcasterDefinition.Text = "Year: ";
            productGetter.Controls.Add(this._MessageDefinition);
            productGetter.Controls.Add(this.instanceGetter);
            productGetter.Location = new System.Drawing.Point(18, 191);
            productGetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            productGetter.Name = "panelYear";
            productGetter.Size = new System.Drawing.Size(284, 23);
            productGetter.TabIndex = 29;
            _MessageDefinition.FormattingEnabled = true;
            _MessageDefinition.Location = new System.Drawing.Point(0, 0);
            _MessageDefinition.Margin = new System.Windows.Forms.Padding(0);
            _MessageDefinition.Name = "cbYear";
            _MessageDefinition.Size = new System.Drawing.Size(140, 22);
            _MessageDefinition.TabIndex = 7;
            instanceGetter.Location = new System.Drawing.Point(145, 0);
            instanceGetter.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            instanceGetter.Name = "btnEYear";
            instanceGetter.Size = new System.Drawing.Size(30, 23);
            instanceGetter.TabIndex = 8;
            instanceGetter.Text = "A";
            _ParamsGetter.SetToolTip(this.instanceGetter, "Character Set");
            instanceGetter.UseVisualStyleBackColor = true;
            // The track/disc row is 42 tall instead of 23, because each of its two columns stacks
            // a label above a combo row.
            mapperGetter.Controls.Add(this._TaskGetter);
            mapperGetter.Controls.Add(this._DecoratorTokenizer);
            mapperGetter.Location = new System.Drawing.Point(18, 223);
            mapperGetter.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            mapperGetter.Name = "panelTrackDisc";
            mapperGetter.Size = new System.Drawing.Size(284, 42);
            mapperGetter.TabIndex = 30;
            m_ConsumerGetter.AutoSize = true;
            m_ConsumerGetter.Location = new System.Drawing.Point(0, 0);
            m_ConsumerGetter.Margin = new System.Windows.Forms.Padding(0);
            m_ConsumerGetter.Name = "lblTrack";
            m_ConsumerGetter.Size = new System.Drawing.Size(45, 14);
            m_ConsumerGetter.TabIndex = 31;
            m_ConsumerGetter.Text = "Track: ";
            // The dummy panel has Margin 0, so it starts at x 15 (padding only) and directly under
            // the navigation row at 764 + 29 + 3 = 796.
            m_SystemGetter.Location = new System.Drawing.Point(15, 796);
            m_SystemGetter.Margin = new System.Windows.Forms.Padding(0);
            m_SystemGetter.Name = "panelDummy";
            m_SystemGetter.Size = new System.Drawing.Size(143, 20);
            m_SystemGetter.TabIndex = 38;
            // _ContainerGetter and serverGetter keep the default Interval of 100 ms.
            // expressionTokenizer and _ObjectTokenizer tick every 500 ms, and m_MockTokenizer
            // every 10 ms.
            _ContainerGetter.Tick += new System.EventHandler(SortRequest);
            serverGetter.Tick += new System.EventHandler(PushRequest);
            expressionTokenizer.Interval = 500;
            expressionTokenizer.Tick += new System.EventHandler(ExcludeRequest);
            _ObjectTokenizer.Interval = 500;
            _ObjectTokenizer.Tick += new System.EventHandler(CountInitializer);
            // A 10 ms interval only asks for ticks that fast. Windows Forms timers depend on the
            // system timer, so in practice ticks usually arrive about 15 to 16 ms apart.
            m_MockTokenizer.Interval = 10;
            m_MockTokenizer.Tick += new System.EventHandler(CloneInitializer);
            // contextDefinition
            contextDefinition.Dock = System.Windows.Forms.DockStyle.Fill;
            // FixedPanel Panel1 keeps the left column's width when the window resizes, so only the
            // right side grows or shrinks. Widening the window by 100 pixels makes the list 1363
            // wide while the column stays 320.
            contextDefinition.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            contextDefinition.Location = new System.Drawing.Point(0, 50);
            contextDefinition.Name = "splitContainer1";
            // contextDefinition.Panel1
            contextDefinition.Panel1.Controls.Add(this.m_ProcessDefinition);
            // Panel1MinSize 320 matches the column's width and the initial SplitterDistance, so
            // the splitter cannot be dragged to make the tag column narrower than its 284-pixel
            // rows plus padding.
            contextDefinition.Panel1MinSize = 320;
            // contextDefinition.Panel2
            contextDefinition.Panel2.Controls.Add(this._FacadeGetter);
            // Docking is resolved from the last-added control back to the first. The status strip
            // added last docks first to the bottom (23 high, at y 833), this one docks above it
            // (27 high, at y 806), and the list added first fills what remains: 856 − 23 − 27 =
            // 806 high.
            contextDefinition.Panel2.Controls.Add(this.poolTokenizer);
            contextDefinition.Panel2.Controls.Add(this._BaseGetter);
            // Any size change of the right panel, from window resizes or splitter moves, calls
            // FindInitializer.
            contextDefinition.Panel2.SizeChanged += new System.EventHandler(FindInitializer);
            // The split container's height of 856 is the form's 906-pixel client height minus 25
            // for the menu bar and 25 for the toolbar.
            contextDefinition.Size = new System.Drawing.Size(1589, 856);
            contextDefinition.SplitterDistance = 320;
            // The list's width follows from these values: 1589 − 320 − 6 = 1263.
            contextDefinition.SplitterWidth = 6;
            contextDefinition.TabIndex = 38;
            // SplitterMoved is raised after the user releases the splitter, not continuously while
            // dragging.
            contextDefinition.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(GetInitializer);
            // AllowDrop must be true for the list's DragEnter, DragDrop and DragLeave events to be
            // raised at all.
            _FacadeGetter.AllowDrop = true;
            _FacadeGetter.Dock = System.Windows.Forms.DockStyle.Fill;
            // FullRowSelect highlights whole rows in Details view, and HideSelection false keeps
            // selected rows highlighted while focus is in the editing column.
            _FacadeGetter.FullRowSelect = true;
            _FacadeGetter.HideSelection = false;
            // LabelEdit lets the user edit an item's text in place, and is bracketed by the Before
            // and After events wired below.
            _FacadeGetter.LabelEdit = true;
            _FacadeGetter.Location = new System.Drawing.Point(0, 0);
            _FacadeGetter.Margin = new System.Windows.Forms.Padding(0);
            _FacadeGetter.Name = "listView1";
            _FacadeGetter.Size = new System.Drawing.Size(1263, 806);
            _FacadeGetter.TabIndex = 31;
            _FacadeGetter.UseCompatibleStateImageBehavior = false;
            // Details view shows items as rows with columns, which is what makes the column-click
            // events below meaningful.
            _FacadeGetter.View = System.Windows.Forms.View.Details;
            // Two column events are wired: CalculateDecorator to VerifyRequest and ColumnClick to
            // FindRequest. Both use ColumnClickEventHandler, so both receive the index of a
            // column.
            _FacadeGetter.CalculateDecorator += new System.Windows.Forms.ColumnClickEventHandler(VerifyRequest);
            // LabelEditEventArgs carries CancelEdit. BeforeLabelEdit (PatchInitializer) can refuse
            // to start an edit with it, and AfterLabelEdit (ResetInitializer) can reject the
            // entered text the same way.
            _FacadeGetter.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(ResetInitializer);
            _FacadeGetter.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(PatchInitializer);
            _FacadeGetter.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(FindRequest);
            // ItemSelectionChanged uses ListViewItemSelectionChangedEventArgs, which describe one
            // item per event. A change of selection across many items raises it many times.
            _FacadeGetter.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(ValidateRequest);
            // A drop is only accepted if DragEnter (GetRequest) sets a drag effect other than
            // None. Otherwise DragDrop (CountRequest) never fires, and DragLeave (CloneRequest)
            // runs when the pointer leaves without dropping.
            _FacadeGetter.DragDrop += new System.Windows.Forms.DragEventHandler(CountRequest);
            _FacadeGetter.DragEnter += new System.Windows.Forms.DragEventHandler(GetRequest);
            _FacadeGetter.DragLeave += new System.EventHandler(CloneRequest);
            // MouseUp is raised for every mouse button, so RegisterRequest has to check
            // MouseEventArgs.Button itself.
            _FacadeGetter.MouseUp += new System.Windows.Forms.MouseEventHandler(RegisterRequest);
            // The filter strip shows, in order, the "Filter:" label, the filter text box and the
            // filter drop-down button.
            poolTokenizer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { m_RulesTokenizer, _AlgoTokenizer, authenticationTokenizer });
            poolTokenizer.Location = new System.Drawing.Point(0, 806);
            poolTokenizer.Name = "statusStrip2";
            poolTokenizer.Size = new System.Drawing.Size(1263, 27);
            // SizingGrip false keeps the resize grip off this strip. The other strip below keeps
            // the default grip.
            poolTokenizer.SizingGrip = false;
            poolTokenizer.TabIndex = 32;
            poolTokenizer.Text = "statusStrip2";
            // A resize of the filter strip calls EnableInitializer.
            poolTokenizer.SizeChanged += new System.EventHandler(EnableInitializer);
            m_RulesTokenizer.Name = "filterToolStripStatusLabel";
            m_RulesTokenizer.Size = new System.Drawing.Size(39, 22);
            m_RulesTokenizer.Text = "Filter:";
            // AutoSize false holds the filter box at 500 pixels whatever its text, with 3-pixel
            // top and bottom margins centring it in the 27-pixel strip.
            _AlgoTokenizer.AutoSize = false;
            _AlgoTokenizer.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            _AlgoTokenizer.Name = "filterToolStripTextBox";
            _AlgoTokenizer.Size = new System.Drawing.Size(500, 21);
            // TextChanged fires on every edit of the filter text, including each keystroke and any
            // text set from code.
            _AlgoTokenizer.TextChanged += new System.EventHandler(VisitInitializer);
            // The filter drop-down starts disabled and shows only its text, so the image loaded
            // for it below is kept but not drawn.
            authenticationTokenizer.Enabled = false;
            authenticationTokenizer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            authenticationTokenizer.Image = ((System.Drawing.Image)(resources.GetObject("filterToolStripDropDownButton.Image")));
            authenticationTokenizer.ImageTransparentColor = System.Drawing.Color.Magenta;
            authenticationTokenizer.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            authenticationTokenizer.Name = "filterToolStripDropDownButton";
            authenticationTokenizer.Size = new System.Drawing.Size(100, 21);
            // Every entry of the list-item context menu starts disabled, like its File and Edit
            // counterparts. Each copy has its own Enabled flag, so enabling the menu-bar copy does
            // not enable this one.
            serviceGetter.Enabled = false;
            serviceGetter.Name = "removeTagToolStripMenuItem1";
            serviceGetter.Size = new System.Drawing.Size(164, 22);
            serviceGetter.Text = "Remove tags";
            // Remove tags uses the same handler, FillRequest, from the File menu, the toolbar and
            // this context menu.
            serviceGetter.Click += new System.EventHandler(FillRequest);
            m_ExceptionGetter.Enabled = false;
            m_ExceptionGetter.Name = "readTagsToolStripMenuItem1";
            m_ExceptionGetter.Size = new System.Drawing.Size(164, 22);
            // The ampersand marks the access key and underlines the next letter, here "t".
            m_ExceptionGetter.Text = "Read &tags";
            m_ExceptionGetter.Click += new System.EventHandler(InsertRequest);
            _PredicateGetter.Enabled = false;
            _PredicateGetter.Name = "characterSetToolStripMenuItem1";
            _PredicateGetter.Size = new System.Drawing.Size(164, 22);
            _PredicateGetter.Text = "&Character Set";
            _PredicateGetter.Click += new System.EventHandler(SortInitializer);
            queueGetter.Enabled = false;
            queueGetter.Name = "tagsHistoryToolStripMenuItem1";
            queueGetter.Size = new System.Drawing.Size(164, 22);
            queueGetter.Text = "Tags &History";
            queueGetter.Click += new System.EventHandler(ExcludeInitializer);
            m_PageGetter.Name = "toolStripSeparator9";
            m_PageGetter.Size = new System.Drawing.Size(161, 6);
            m_IteratorGetter.Enabled = false;
            m_IteratorGetter.Name = "renameFileToolStripMenuItem1";
            m_IteratorGetter.Size = new System.Drawing.Size(164, 22);
            m_IteratorGetter.Text = "Rename";
            m_IteratorGetter.Click += new System.EventHandler(ReflectInitializer);
            utilsGetter.Enabled = false;
            utilsGetter.Name = "removeItemToolStripMenuItem1";
            utilsGetter.Size = new System.Drawing.Size(164, 22);
            utilsGetter.Text = "Remove item";
            utilsGetter.Click += new System.EventHandler(PatchRequest);
            _RoleGetter.Enabled = false;
            _RoleGetter.Name = "removeFiletoolStripMenuItem1";
            _RoleGetter.Size = new System.Drawing.Size(164, 22);
            _RoleGetter.Text = "Remove files";
            _RoleGetter.Click += new System.EventHandler(ResetRequest);
            connectionGetter.Enabled = false;
            connectionGetter.Name = "openDirectoryToolStripMenuItem1";
            connectionGetter.Size = new System.Drawing.Size(164, 22);
            connectionGetter.Text = "Open directory";
            connectionGetter.Click += new System.EventHandler(InterruptInitializer);
            // The filter string comes from the form's resources under "openFileDialog1.Filter".
            // Multiselect lets the dialog return several files in FileNames, and RestoreDirectory
            // puts the process's current directory back after the dialog closes.
            _SystemDefinition.Filter = resources.GetString("openFileDialog1.Filter");
            _SystemDefinition.Multiselect = true;
            _SystemDefinition.RestoreDirectory = true;
            // The cover picture's context menu has seven entries: Add cover (with a submenu),
            // Change Resolution, Remove cover, Open Cover, Extract cover, a separator and Cover
            // Type.
            itemGetter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { m_RequestGetter, m_InstanceTokenizer, _InitializerGetter, serializerGetter, poolGetter, _ParserGetter, m_ComparatorGetter });
            itemGetter.Name = "pictureBoxContextMenuStrip";
            itemGetter.Size = new System.Drawing.Size(186, 142);
            // Add cover opens a submenu with three sources: a local file (RemoveRequest), a
            // network search (DestroyRequest) and the file's own tags (TestRequest).
            m_RequestGetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { m_AlgoGetter, authenticationGetter, _RegGetter });
            m_RequestGetter.Name = "addCoverToolStripMenuItem";
            m_RequestGetter.Size = new System.Drawing.Size(185, 22);
            m_RequestGetter.Text = "Add cover";
            m_AlgoGetter.Name = "chooseLocalFileToolStripMenuItem";
            m_AlgoGetter.Size = new System.Drawing.Size(202, 22);
            m_AlgoGetter.Text = "Choose Local file";
            m_AlgoGetter.Click += new System.EventHandler(RemoveRequest);
            authenticationGetter.Name = "searchFromWebToolStripMenuItem";
            authenticationGetter.Size = new System.Drawing.Size(202, 22);
            authenticationGetter.Text = "Search from network";
            authenticationGetter.Click += new System.EventHandler(DestroyRequest);
            _RegGetter.Name = "chooseFromFileTagsToolStripMenuItem";
            _RegGetter.Size = new System.Drawing.Size(202, 22);
            _RegGetter.Text = "Choose from file tags";
            _RegGetter.Click += new System.EventHandler(TestRequest);
            // Change Resolution, Remove cover, Open Cover and Extract cover call CustomizeRequest,
            // ChangeRequest, AssetRequest and UpdateRequest in turn.
            m_InstanceTokenizer.Name = "changeResolutionCoverToolStripMenuItem";
            m_InstanceTokenizer.Size = new System.Drawing.Size(185, 22);
            m_InstanceTokenizer.Text = "Change Resolution";
            m_InstanceTokenizer.Click += new System.EventHandler(CustomizeRequest);
            _InitializerGetter.Name = "removeCoverToolStripMenuItem";
            _InitializerGetter.Size = new System.Drawing.Size(185, 22);
            _InitializerGetter.Text = "Remove cover";
            _InitializerGetter.Click += new System.EventHandler(ChangeRequest);
            serializerGetter.Name = "openCoverToolStripMenuItem";
            serializerGetter.Size = new System.Drawing.Size(185, 22);
            serializerGetter.Text = "Open Cover";
            serializerGetter.Click += new System.EventHandler(AssetRequest);
            poolGetter.Name = "extractCoverToolStripMenuItem";
            poolGetter.Size = new System.Drawing.Size(185, 22);
            poolGetter.Text = "Extract cover";
            poolGetter.Click += new System.EventHandler(UpdateRequest);
            _ParserGetter.Name = "toolStripSeparator4";
            _ParserGetter.Size = new System.Drawing.Size(182, 6);
            // Cover Type gets its name, size and text here, and no handler is attached to it in
            // this method.
            m_ComparatorGetter.Name = "coverTypeToolStripMenuItem";
            m_ComparatorGetter.Size = new System.Drawing.Size(185, 22);
            m_ComparatorGetter.Text = "Cover Type";
            // RestoreDirectory gives the save dialog the same current-directory behaviour as the
            // open dialog.
            _RulesGetter.RestoreDirectory = true;
            // Tooltips appear after the pointer rests for 500 ms, stay for 5000 ms, and take 100
            // ms to appear when the pointer moves to another control. ShowAlways shows them even
            // while the form is not the active window.
            _ParamsGetter.AutoPopDelay = 5000;
            _ParamsGetter.InitialDelay = 500;
            _ParamsGetter.ReshowDelay = 100;
            _ParamsGetter.ShowAlways = true;
            // The Tag Sources menu starts disabled. Its submenus can only be opened once something
            // sets Enabled on this top-level item.
            _DescriptorGetter.Enabled = false;
            _DescriptorGetter.Name = "tagSrcToolStripMenuItem";
            _DescriptorGetter.Size = new System.Drawing.Size(92, 21);
            _DescriptorGetter.Text = "Tag &Sources";
            // Three source submenus: Picture, Lyric and Combination, each holding a single
            // "Default" item.
            _DescriptorGetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _ProccesorGetter, advisorGetter, listenerGetter });
            _ProccesorGetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _ReponseGetter });
            _ProccesorGetter.Image = MusicTagWinApp.Properties.Resources.picSrcToolStripMenuItem_Image;
            _ProccesorGetter.Name = "picSrcToolStripMenuItem";
            _ProccesorGetter.Size = new System.Drawing.Size(150, 22);
            _ProccesorGetter.Text = "&Picture";
            _ReponseGetter.Name = "defaultPicSrcToolStripMenuItem";
            _ReponseGetter.Size = new System.Drawing.Size(117, 22);
            _ReponseGetter.Text = "Default";
            // The Picture "Default" item shares PostInitializer with the main part of the
            // toolbar's picture split button.
            _ReponseGetter.Click += new System.EventHandler(PostInitializer);
            advisorGetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { tokenGetter });
            advisorGetter.Image = MusicTagWinApp.Properties.Resources.lyricSrcToolStripMenuItem_Image;
            advisorGetter.Name = "lyricSrcToolStripMenuItem";
            advisorGetter.Size = new System.Drawing.Size(150, 22);
            advisorGetter.Text = "&Lyric";
            tokenGetter.Name = "defaultLyricSrcToolStripMenuItem";
            tokenGetter.Size = new System.Drawing.Size(117, 22);
            tokenGetter.Text = "Default";
            // The Lyric and Combination "Default" items share PushInitializer and CalcInitializer
            // with their toolbar split buttons in the same way.
            tokenGetter.Click += new System.EventHandler(PushInitializer);
            listenerGetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { creatorGetter });
            listenerGetter.Image = MusicTagWinApp.Properties.Resources.combTagsSrcToolStripMenuItem_Image;
            listenerGetter.Name = "combTagsSrcToolStripMenuItem";
            listenerGetter.Size = new System.Drawing.Size(150, 22);
            listenerGetter.Text = "&Combination";
            creatorGetter.Name = "defaultCombTagsSrcToolStripMenuItem";
            creatorGetter.Size = new System.Drawing.Size(117, 22);
            creatorGetter.Text = "Default";
            creatorGetter.Click += new System.EventHandler(CalcInitializer);
            // The Batch menu starts disabled and holds five entries: Auto match tags, a Lyric
            // submenu, Extract cover, File name-related, and a conversion submenu.
            _CallbackGetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _WrapperGetter, _IdentifierGetter, m_PropertyGetter, policyGetter, annotationTokenizer });
            _CallbackGetter.Enabled = false;
            _CallbackGetter.Name = "batchToolStripMenuItem";
            _CallbackGetter.Size = new System.Drawing.Size(52, 21);
            _CallbackGetter.Text = "&Batch";
            _WrapperGetter.Image = MusicTagWinApp.Properties.Resources.batchAutoMatchTagsToolStripButton_Image;
            _WrapperGetter.Name = "batchAutoMatchTagsToolStripMenuItem";
            _WrapperGetter.Size = new System.Drawing.Size(221, 22);
            _WrapperGetter.Text = "&Auto match tags";
            _WrapperGetter.Click += new System.EventHandler(PublishInitializer);
            // The Lyric batch submenu has six commands. The toolbar's Lrc split button repeats
            // five of them in its drop-down and runs the sixth, Save as Lrc file, from its main
            // part.
            _IdentifierGetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _ContextGetter, m_ProcessGetter, _RepositoryGetter, m_RegistryGetter, _TemplateGetter, methodGetter });
            _IdentifierGetter.Name = "batchLyricToolStripMenuItem";
            _IdentifierGetter.Size = new System.Drawing.Size(221, 22);
            _IdentifierGetter.Text = "&Lyric";
            _ContextGetter.Name = "batchReformatTimetagToolStripMenuItem";
            _ContextGetter.Size = new System.Drawing.Size(220, 22);
            _ContextGetter.Text = "Reformat timetag";
            _ContextGetter.Click += new System.EventHandler(InstantiateRequest);
            m_ProcessGetter.Name = "batchRemoveTimetagToolStripMenuItem";
            m_ProcessGetter.Size = new System.Drawing.Size(220, 22);
            m_ProcessGetter.Text = "Remove timetag";
            m_ProcessGetter.Click += new System.EventHandler(ComputeRequest);
            _RepositoryGetter.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem";
            _RepositoryGetter.Size = new System.Drawing.Size(220, 22);
            _RepositoryGetter.Text = "Delete lines of blank text";
            _RepositoryGetter.Click += new System.EventHandler(AddRequest);
            m_RegistryGetter.Name = "batchDeleteHeadTagsToolStripMenuItem";
            m_RegistryGetter.Size = new System.Drawing.Size(220, 22);
            m_RegistryGetter.Text = "Delete head tags";
            m_RegistryGetter.Click += new System.EventHandler(StartRequest);
            _TemplateGetter.Image = MusicTagWinApp.Properties.Resources.batchSaveAsLrcFileToolStripSplitButton_Image;
            _TemplateGetter.Name = "batchSaveAsLrcFileToolStripMenuItem";
            _TemplateGetter.Size = new System.Drawing.Size(220, 22);
            _TemplateGetter.Text = "Save as Lrc file";
            // Save as Lrc file calls ResolveInitializer, the same handler as the toolbar split
            // button's ButtonClick.
            _TemplateGetter.Click += new System.EventHandler(ResolveInitializer);
            methodGetter.Name = "batchImportLrcFileToolStripMenuItem";
            methodGetter.Size = new System.Drawing.Size(220, 22);
            methodGetter.Text = "Import Lrc file";
            methodGetter.Click += new System.EventHandler(DeleteRequest);
            m_PropertyGetter.Image = MusicTagWinApp.Properties.Resources.batchExtractCoverToolStripButton_Image;
            m_PropertyGetter.Name = "batchExtractCoverToolStripMenuItem";
            m_PropertyGetter.Size = new System.Drawing.Size(221, 22);
            m_PropertyGetter.Text = "&Extract cover";
            m_PropertyGetter.Click += new System.EventHandler(FlushInitializer);
            policyGetter.Image = MusicTagWinApp.Properties.Resources.batchFilenameRelToolStripButton_Image;
            policyGetter.Name = "batchFilenameRelToolStripMenuItem";
            policyGetter.Size = new System.Drawing.Size(221, 22);
            policyGetter.Text = "&File name-related";
            policyGetter.Click += new System.EventHandler(CreateInitializer);
            // Four conversion commands cover tags and file names in both directions. The toolbar's
            // batch conversion drop-down repeats them with the same four handlers.
            annotationTokenizer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _EventTokenizer, writerTokenizer, m_ParserTokenizer, m_ComparatorTokenizer });
            annotationTokenizer.Image = ((System.Drawing.Image)(resources.GetObject("batchChschtToolStripMenuItem.Image")));
            annotationTokenizer.Name = "batchChschtToolStripMenuItem";
            annotationTokenizer.Size = new System.Drawing.Size(221, 22);
            annotationTokenizer.Text = "CHS and CHT c&onversion";
            _EventTokenizer.Name = "batchTagsChtToChsToolStripMenuItem";
            _EventTokenizer.Size = new System.Drawing.Size(249, 22);
            _EventTokenizer.Text = "Convert tags: CHT to CHS";
            _EventTokenizer.Click += new System.EventHandler(SetupInitializer);
            writerTokenizer.Name = "batchTagsChsToChtToolStripMenuItem";
            writerTokenizer.Size = new System.Drawing.Size(249, 22);
            writerTokenizer.Text = "Convert tags: CHS to CHT";
            writerTokenizer.Click += new System.EventHandler(WriteInitializer);
            m_ParserTokenizer.Name = "batchFilenameChtToChsToolStripMenuItem";
            m_ParserTokenizer.Size = new System.Drawing.Size(249, 22);
            m_ParserTokenizer.Text = "Convert filename: CHT to CHS";
            m_ParserTokenizer.Click += new System.EventHandler(ReadInitializer);
            m_ComparatorTokenizer.Name = "batchFilenameChsToChtToolStripMenuItem";
            m_ComparatorTokenizer.Size = new System.Drawing.Size(249, 22);
            m_ComparatorTokenizer.Text = "Convert filename: CHS to CHT";
            m_ComparatorTokenizer.Click += new System.EventHandler(PrepareInitializer);
            // The Tools menu holds only Options.
            m_PredicateDefinition.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { regDefinition });
            m_PredicateDefinition.Name = "toolsToolStripMenuItem";
            m_PredicateDefinition.Size = new System.Drawing.Size(52, 21);
            m_PredicateDefinition.Text = "&Tools";
            regDefinition.Image = MusicTagWinApp.Properties.Resources.optionsToolStripMenuItem_Image;
            regDefinition.Name = "optionsToolStripMenuItem";
            // Ctrl+O reaches Options through the menu, and the toolbar Options button calls the
            // same MoveInitializer.
            regDefinition.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
            regDefinition.Size = new System.Drawing.Size(169, 22);
            regDefinition.Text = "&Options";
            regDefinition.Click += new System.EventHandler(MoveInitializer);
            // The three language items each call their own handler: WriteRequest, ReadRequest and
            // PrepareRequest.
            _DecoratorGetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { printerGetter, m_DefinitionGetter, _GetterGetter });
            _DecoratorGetter.Name = "languageToolStripMenuItem";
            _DecoratorGetter.Size = new System.Drawing.Size(77, 21);
            _DecoratorGetter.Text = "&Language";
            printerGetter.Name = "langenglishToolStripMenuItem";
            printerGetter.Size = new System.Drawing.Size(187, 22);
            printerGetter.Text = "&English";
            printerGetter.Click += new System.EventHandler(WriteRequest);
            m_DefinitionGetter.Name = "langchsToolStripMenuItem";
            m_DefinitionGetter.Size = new System.Drawing.Size(187, 22);
            m_DefinitionGetter.Text = "&Simplified Chinese";
            m_DefinitionGetter.Click += new System.EventHandler(ReadRequest);
            _GetterGetter.Name = "langchtToolStripMenuItem";
            _GetterGetter.Size = new System.Drawing.Size(187, 22);
            _GetterGetter.Text = "&Traditional Chinese";
            _GetterGetter.Click += new System.EventHandler(PrepareRequest);
            // The Help menu items call SetInitializer, ViewInitializer and OrderInitializer.
            serializerDefinition.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _ModelGetter, m_ProducerTokenizer, dispatcherDefinition });
            serializerDefinition.Name = "helpToolStripMenuItem";
            serializerDefinition.Size = new System.Drawing.Size(47, 21);
            serializerDefinition.Text = "&Help";
            _ModelGetter.Name = "checkNewVerToolStripMenuItem";
            _ModelGetter.Size = new System.Drawing.Size(205, 22);
            _ModelGetter.Text = "&Check for new version";
            _ModelGetter.Click += new System.EventHandler(SetInitializer);
            m_ProducerTokenizer.Name = "musicTagWebsiteToolStripMenuItem";
            m_ProducerTokenizer.Size = new System.Drawing.Size(205, 22);
            m_ProducerTokenizer.Text = "Music Tag &Website";
            m_ProducerTokenizer.Click += new System.EventHandler(ViewInitializer);
            dispatcherDefinition.Name = "aboutToolStripMenuItem";
            dispatcherDefinition.Size = new System.Drawing.Size(205, 22);
            dispatcherDefinition.Text = "&About";
            dispatcherDefinition.Click += new System.EventHandler(OrderInitializer);
            // The menu bar shows eight top-level menus in this order: File, Edit, View, Tag
            // Sources, Batch, Tools, Language, Help.
            m_ContainerDefinition.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { exceptionDefinition, _FacadeDefinition, m_InterceptorGetter, _DescriptorGetter, _CallbackGetter, m_PredicateDefinition, _DecoratorGetter, serializerDefinition });
            m_ContainerDefinition.Location = new System.Drawing.Point(0, 0);
            m_ContainerDefinition.Name = "menuStrip1";
            // 25 pixels high at y 0. The toolbar below it starts at 25 and the split container at
            // 50.
            m_ContainerDefinition.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            m_ContainerDefinition.Size = new System.Drawing.Size(1589, 25);
            m_ContainerDefinition.TabIndex = 1;
            m_ContainerDefinition.Text = "menuStrip1";
            // The File menu has twelve entries, two of them separators.
            exceptionDefinition.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { issuerGetter, _MappingDefinition, _RecordGetter, baseDefinition, _SpecificationDefinition, _EventGetter, _BridgeGetter, structGetter, m_InterceptorTokenizer, mappingGetter, interpreterDefinition, attributeDefinition });
            exceptionDefinition.Name = "fileToolStripMenuItem";
            // An empty ShortcutKeyDisplayString shows no shortcut text beside the File menu
            // header.
            exceptionDefinition.ShortcutKeyDisplayString = "";
            exceptionDefinition.Size = new System.Drawing.Size(39, 21);
            exceptionDefinition.Text = "&File";
            issuerGetter.Image = MusicTagWinApp.Properties.Resources.chgDirToolStripMenuItem_Image;
            issuerGetter.Name = "chgDirToolStripMenuItem";
            // Ctrl+D opens Change directory. The first toolbar button calls the same
            // InstantiateItem.
            issuerGetter.ShortcutKeys = System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control;
            issuerGetter.Size = new System.Drawing.Size(222, 22);
            issuerGetter.Text = "Change &directory";
            issuerGetter.Click += new System.EventHandler(InstantiateItem);
            _MappingDefinition.Image = MusicTagWinApp.Properties.Resources.addDirsToolStripMenuItem_Image;
            _MappingDefinition.ImageTransparentColor = System.Drawing.Color.Magenta;
            _MappingDefinition.Name = "addDirsToolStripMenuItem";
            _MappingDefinition.Size = new System.Drawing.Size(222, 22);
            _MappingDefinition.Text = "&Add directory";
            _MappingDefinition.Click += new System.EventHandler(ComputeItem);
            _RecordGetter.Image = MusicTagWinApp.Properties.Resources.manageDirsToolStripMenuItem_Image;
            _RecordGetter.Name = "manageDirsToolStripMenuItem";
            _RecordGetter.Size = new System.Drawing.Size(222, 22);
            _RecordGetter.Text = "&Manage directorys";
            _RecordGetter.Click += new System.EventHandler(AddItem);
            baseDefinition.Name = "toolStripSeparator";
            baseDefinition.Size = new System.Drawing.Size(219, 6);
            // Save tags starts disabled. A disabled menu item also ignores its shortcut, so Ctrl+S
            // does nothing until the item is enabled.
            _SpecificationDefinition.Enabled = false;
            _SpecificationDefinition.Image = MusicTagWinApp.Properties.Resources.saveToolStripMenuItem_Image;
            _SpecificationDefinition.ImageTransparentColor = System.Drawing.Color.Magenta;
            _SpecificationDefinition.Name = "saveToolStripMenuItem";
            _SpecificationDefinition.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            _SpecificationDefinition.Size = new System.Drawing.Size(222, 22);
            _SpecificationDefinition.Text = "&Save tags";
            // The same LoginRequest is also wired to the toolbar save button and to the list-item
            // context menu's Save tags.
            _SpecificationDefinition.Click += new System.EventHandler(LoginRequest);
            _EventGetter.Enabled = false;
            _EventGetter.Image = MusicTagWinApp.Properties.Resources.removeTagToolStripMenuItem_Image;
            _EventGetter.Name = "removeTagToolStripMenuItem";
            _EventGetter.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
            _EventGetter.Size = new System.Drawing.Size(222, 22);
            _EventGetter.Text = "&Remove tags";
            // Ctrl+R (Remove tags) and Ctrl+T (Read tags) are inactive in the same way while their
            // items are disabled.
            _EventGetter.Click += new System.EventHandler(FillRequest);
            _BridgeGetter.Enabled = false;
            _BridgeGetter.Image = MusicTagWinApp.Properties.Resources.readTagsToolStripMenuItem_Image;
            _BridgeGetter.Name = "readTagsToolStripMenuItem";
            _BridgeGetter.ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control;
            _BridgeGetter.Size = new System.Drawing.Size(222, 22);
            _BridgeGetter.Text = "Read &tags";
            _BridgeGetter.Click += new System.EventHandler(InsertRequest);
            structGetter.Enabled = false;
            structGetter.Image = MusicTagWinApp.Properties.Resources.characterSetToolStripMenuItem_Image;
            structGetter.Name = "characterSetToolStripMenuItem";
            structGetter.Size = new System.Drawing.Size(222, 22);
            structGetter.Text = "&Character Set";
            structGetter.Click += new System.EventHandler(SortInitializer);
            // The File menu's conversion submenu calls ListInitializer and DisableInitializer, the
            // same pair as the toolbar's conversion drop-down.
            m_InterceptorTokenizer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { m_StateTokenizer, m_StubTokenizer });
            m_InterceptorTokenizer.Enabled = false;
            m_InterceptorTokenizer.Image = MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
            m_InterceptorTokenizer.Name = "chschtToolStripMenuItem";
            m_InterceptorTokenizer.Size = new System.Drawing.Size(222, 22);
            m_InterceptorTokenizer.Text = "CHS and CHT c&onversion";
            m_StateTokenizer.Name = "chtToChsToolStripMenuItem1";
            m_StateTokenizer.Size = new System.Drawing.Size(144, 22);
            m_StateTokenizer.Text = "CHT to CHS";
            m_StateTokenizer.Click += new System.EventHandler(ListInitializer);
            m_StubTokenizer.Name = "chsToChtToolStripMenuItem1";
            m_StubTokenizer.Size = new System.Drawing.Size(144, 22);
            m_StubTokenizer.Text = "CHS to CHT";
            m_StubTokenizer.Click += new System.EventHandler(DisableInitializer);
            mappingGetter.Enabled = false;
            mappingGetter.Image = MusicTagWinApp.Properties.Resources.tagsHistoryToolStripMenuItem_Image;
            mappingGetter.Name = "tagsHistoryToolStripMenuItem";
            mappingGetter.Size = new System.Drawing.Size(222, 22);
            mappingGetter.Text = "Tags &History";
            mappingGetter.Click += new System.EventHandler(ExcludeInitializer);
            interpreterDefinition.Name = "toolStripSeparator1";
            interpreterDefinition.Size = new System.Drawing.Size(219, 6);
            // Exit calls VisitRequest.
            attributeDefinition.Image = MusicTagWinApp.Properties.Resources.exitToolStripMenuItem_Image;
            attributeDefinition.Name = "exitToolStripMenuItem";
            attributeDefinition.Size = new System.Drawing.Size(222, 22);
            attributeDefinition.Text = "&Exit";
            attributeDefinition.Click += new System.EventHandler(VisitRequest);
            // The Edit menu has nine entries: three selection commands, a separator, then Undo,
            // Rename, Remove items, Remove files and Open directory. The last five start disabled.
            _FacadeDefinition.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _StructDefinition, m_ExpressionGetter, m_ProducerGetter, _MockGetter, _WatcherGetter, visitorGetter, m_TagGetter, _RuleGetter, _DispatcherGetter });
            _FacadeDefinition.Name = "editToolStripMenuItem";
            _FacadeDefinition.Size = new System.Drawing.Size(42, 21);
            _FacadeDefinition.Text = "&Edit";
            _StructDefinition.Image = MusicTagWinApp.Properties.Resources.selallfilesToolStripMenuItem_Image;
            _StructDefinition.Name = "selallfilesToolStripMenuItem";
            _StructDefinition.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            _StructDefinition.Size = new System.Drawing.Size(243, 22);
            _StructDefinition.Text = "Select all";
            _StructDefinition.Click += new System.EventHandler(CompareRequest);
            m_ExpressionGetter.Image = MusicTagWinApp.Properties.Resources.unselectAllToolStripMenuItem_Image;
            m_ExpressionGetter.Name = "unselectAllToolStripMenuItem";
            m_ExpressionGetter.ShortcutKeys = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control;
            m_ExpressionGetter.Size = new System.Drawing.Size(243, 22);
            m_ExpressionGetter.Text = "&Unselect all";
            m_ExpressionGetter.Click += new System.EventHandler(ReflectRequest);
            m_ProducerGetter.Name = "invertSelectToolStripMenuItem";
            // Ctrl+Shift+A is a different key combination from Ctrl+A, so Invert selection and
            // Select all do not collide.
            m_ProducerGetter.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            m_ProducerGetter.Size = new System.Drawing.Size(243, 22);
            m_ProducerGetter.Text = "&Invert selection";
            m_ProducerGetter.Click += new System.EventHandler(InterruptRequest);
            _MockGetter.Name = "toolStripSeparator2";
            _MockGetter.Size = new System.Drawing.Size(240, 6);
            _WatcherGetter.Enabled = false;
            _WatcherGetter.Image = MusicTagWinApp.Properties.Resources.undoToolStripMenuItem_Image;
            _WatcherGetter.Name = "undoToolStripMenuItem";
            _WatcherGetter.Size = new System.Drawing.Size(243, 22);
            _WatcherGetter.Text = "Undo";
            _WatcherGetter.Click += new System.EventHandler(LogoutRequest);
            visitorGetter.Enabled = false;
            visitorGetter.Name = "renameFileToolStripMenuItem";
            visitorGetter.Size = new System.Drawing.Size(243, 22);
            visitorGetter.Text = "Rename";
            visitorGetter.Click += new System.EventHandler(ReflectInitializer);
            m_TagGetter.Enabled = false;
            m_TagGetter.Name = "removeItemToolStripMenuItem";
            // Remove items has the plain Delete key as its shortcut, with no modifier. It only
            // fires while the item is enabled.
            m_TagGetter.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            m_TagGetter.Size = new System.Drawing.Size(243, 22);
            m_TagGetter.Text = "&Remove items";
            m_TagGetter.Click += new System.EventHandler(PatchRequest);
            _RuleGetter.Enabled = false;
            _RuleGetter.Name = "removeFileToolStripMenuItem";
            _RuleGetter.Size = new System.Drawing.Size(243, 22);
            _RuleGetter.Text = "Remove &files";
            _RuleGetter.Click += new System.EventHandler(ResetRequest);
            _DispatcherGetter.Enabled = false;
            _DispatcherGetter.Name = "openDirectoryToolStripMenuItem";
            _DispatcherGetter.Size = new System.Drawing.Size(243, 22);
            _DispatcherGetter.Text = "&Open directory";
            _DispatcherGetter.Click += new System.EventHandler(InterruptInitializer);
            // The View menu holds Refresh (F5, ConnectRequest) and Customize columns
            // (DefineRequest).
            m_InterceptorGetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _StateGetter, _AnnotationGetter });
            m_InterceptorGetter.Name = "viewToolStripMenuItem";
            m_InterceptorGetter.Size = new System.Drawing.Size(47, 21);
            m_InterceptorGetter.Text = "&View";
            _StateGetter.Image = MusicTagWinApp.Properties.Resources.refreshToolStripMenuItem_Image;
            _StateGetter.Name = "refreshToolStripMenuItem";
            _StateGetter.ShortcutKeys = System.Windows.Forms.Keys.F5;
            _StateGetter.Size = new System.Drawing.Size(188, 22);
            _StateGetter.Text = "&Refresh";
            _StateGetter.Click += new System.EventHandler(ConnectRequest);
            _AnnotationGetter.Name = "customColToolStripMenuItem";
            _AnnotationGetter.Size = new System.Drawing.Size(188, 22);
            _AnnotationGetter.Text = "&Customize columns";
            _AnnotationGetter.Click += new System.EventHandler(DefineRequest);
            // connectionDefinition
            connectionDefinition.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { m_SchemaGetter, collectionDefinition, _ImporterGetter, globalGetter, callbackDefinition, m_WriterGetter, helperGetter, workerGetter, m_ExporterGetter, tagTokenizer, _CollectionGetter, m_IdentifierDefinition, _ObjectGetter, m_ConfigGetter, _StubGetter, m_FieldGetter, m_AccountGetter, singletonGetter, m_ConfigurationGetter, filterGetter, prototypeGetter, m_TestsGetter, m_CodeGetter, threadGetter, _FieldTokenizer, _InvocationGetter, m_ParamGetter, classGetter });
            // The toolbar holds 28 items in array order, including six separators, and docks under
            // the menu bar at y 25.
            connectionDefinition.Location = new System.Drawing.Point(0, 25);
            connectionDefinition.Name = "toolStrip1";
            connectionDefinition.Size = new System.Drawing.Size(1589, 25);
            connectionDefinition.TabIndex = 2;
            connectionDefinition.Text = "toolStrip1";
            // With DisplayStyle Image the Text is not drawn. For toolbar buttons it becomes the
            // automatic tooltip shown when the pointer rests on the button.
            m_SchemaGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            m_SchemaGetter.Image = MusicTagWinApp.Properties.Resources.chgDirToolStripMenuItem_Image;
            // Pixels of exactly the Magenta colour in the image are drawn transparent.
            m_SchemaGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_SchemaGetter.Name = "chgDirToolStripButton";
            m_SchemaGetter.Size = new System.Drawing.Size(23, 22);
            m_SchemaGetter.Text = "Change &directory";
            m_SchemaGetter.Click += new System.EventHandler(InstantiateItem);
            collectionDefinition.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            collectionDefinition.Image = MusicTagWinApp.Properties.Resources.addDirsToolStripMenuItem_Image;
            collectionDefinition.ImageTransparentColor = System.Drawing.Color.Magenta;
            collectionDefinition.Name = "addDirsToolStripButton";
            collectionDefinition.Size = new System.Drawing.Size(23, 22);
            collectionDefinition.Text = "add &Directories";
            collectionDefinition.Click += new System.EventHandler(ComputeItem);
            _ImporterGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _ImporterGetter.Image = MusicTagWinApp.Properties.Resources.manageDirsToolStripMenuItem_Image;
            _ImporterGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ImporterGetter.Name = "manageDirsToolStripButton";
            _ImporterGetter.Size = new System.Drawing.Size(23, 22);
            _ImporterGetter.Text = "&Manage directorys";
            _ImporterGetter.Click += new System.EventHandler(AddItem);
            // Toolbar separators are 6 wide and take the full 25-pixel height of the strip.
            globalGetter.Name = "toolStripSeparator8";
            globalGetter.Size = new System.Drawing.Size(6, 25);
            callbackDefinition.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            callbackDefinition.Enabled = false;
            // The save button's image comes from the form's resources under
            // "saveToolStripButton.Image", unlike most toolbar images, which come from the project
            // resources.
            callbackDefinition.Image = (System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image"));
            callbackDefinition.ImageTransparentColor = System.Drawing.Color.Magenta;
            callbackDefinition.Name = "saveToolStripButton";
            callbackDefinition.Size = new System.Drawing.Size(23, 22);
            callbackDefinition.Text = "Save(&S)";
            callbackDefinition.Click += new System.EventHandler(LoginRequest);
            m_WriterGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            m_WriterGetter.Enabled = false;
            m_WriterGetter.Image = MusicTagWinApp.Properties.Resources.removeTagToolStripMenuItem_Image;
            m_WriterGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_WriterGetter.Name = "removeTagToolStripButton";
            m_WriterGetter.Size = new System.Drawing.Size(23, 22);
            m_WriterGetter.Text = "&Remove tags";
            m_WriterGetter.Click += new System.EventHandler(FillRequest);
            helperGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            helperGetter.Enabled = false;
            helperGetter.Image = MusicTagWinApp.Properties.Resources.undoToolStripMenuItem_Image;
            helperGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            helperGetter.Name = "undoToolStripButton";
            helperGetter.Size = new System.Drawing.Size(23, 22);
            helperGetter.Text = "&Undo";
            helperGetter.Click += new System.EventHandler(LogoutRequest);
            workerGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            workerGetter.Enabled = false;
            workerGetter.Image = MusicTagWinApp.Properties.Resources.readTagsToolStripMenuItem_Image;
            workerGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            workerGetter.Name = "readTagsToolStripButton";
            workerGetter.Size = new System.Drawing.Size(23, 22);
            workerGetter.Text = "Read &tags";
            workerGetter.Click += new System.EventHandler(InsertRequest);
            m_ExporterGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            m_ExporterGetter.Enabled = false;
            m_ExporterGetter.Image = MusicTagWinApp.Properties.Resources.characterSetToolStripMenuItem_Image;
            m_ExporterGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_ExporterGetter.Name = "characterSetToolStripButton";
            m_ExporterGetter.Size = new System.Drawing.Size(23, 22);
            m_ExporterGetter.Text = "&Character Set";
            m_ExporterGetter.Click += new System.EventHandler(SortInitializer);
            // Drop-down buttons are 29 wide instead of 23 because they also draw the arrow.
            tagTokenizer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tagTokenizer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { m_ConfigTokenizer, bridgeTokenizer });
            tagTokenizer.Enabled = false;
            tagTokenizer.Image = MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
            tagTokenizer.ImageTransparentColor = System.Drawing.Color.Magenta;
            tagTokenizer.Name = "chschtToolStripButton";
            tagTokenizer.Size = new System.Drawing.Size(29, 22);
            tagTokenizer.Text = "toolStripDropDownButton1";
            m_ConfigTokenizer.Name = "chtToChsToolStripMenuItem";
            m_ConfigTokenizer.Size = new System.Drawing.Size(144, 22);
            m_ConfigTokenizer.Text = "CHT to CHS";
            m_ConfigTokenizer.Click += new System.EventHandler(ListInitializer);
            bridgeTokenizer.Name = "chsToChtToolStripMenuItem";
            bridgeTokenizer.Size = new System.Drawing.Size(144, 22);
            bridgeTokenizer.Text = "CHS to CHT";
            bridgeTokenizer.Click += new System.EventHandler(DisableInitializer);
            _CollectionGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _CollectionGetter.Enabled = false;
            _CollectionGetter.Image = MusicTagWinApp.Properties.Resources.tagsHistoryToolStripMenuItem_Image;
            _CollectionGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            _CollectionGetter.Name = "tagsHistoryToolStripButton";
            _CollectionGetter.Size = new System.Drawing.Size(23, 22);
            _CollectionGetter.Text = "Tags &History";
            _CollectionGetter.Click += new System.EventHandler(ExcludeInitializer);
            m_IdentifierDefinition.Name = "toolStripSeparator6";
            m_IdentifierDefinition.Size = new System.Drawing.Size(6, 25);
            _ObjectGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _ObjectGetter.Image = MusicTagWinApp.Properties.Resources.selallfilesToolStripMenuItem_Image;
            _ObjectGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            _ObjectGetter.Name = "selallfilesToolStripButton";
            _ObjectGetter.Size = new System.Drawing.Size(23, 22);
            _ObjectGetter.Text = "Select all &files";
            _ObjectGetter.Click += new System.EventHandler(CompareRequest);
            m_ConfigGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            m_ConfigGetter.Image = MusicTagWinApp.Properties.Resources.unselectAllToolStripMenuItem_Image;
            m_ConfigGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_ConfigGetter.Name = "unselectAllToolStripButton";
            m_ConfigGetter.Size = new System.Drawing.Size(23, 22);
            m_ConfigGetter.Text = "&Unselect all";
            m_ConfigGetter.Click += new System.EventHandler(ReflectRequest);
            _StubGetter.Name = "toolStripSeparator3";
            _StubGetter.Size = new System.Drawing.Size(6, 25);
            m_FieldGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            m_FieldGetter.Image = MusicTagWinApp.Properties.Resources.refreshToolStripMenuItem_Image;
            m_FieldGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_FieldGetter.Name = "refreshToolStripButton";
            m_FieldGetter.Size = new System.Drawing.Size(23, 22);
            m_FieldGetter.Text = "&Refresh";
            m_FieldGetter.Click += new System.EventHandler(ConnectRequest);
            m_AccountGetter.Name = "toolStripSeparator5";
            m_AccountGetter.Size = new System.Drawing.Size(6, 25);
            // Split buttons use ButtonClick, which fires only for the main part. These three have
            // no drop-down items here, so their arrow opens an empty list.
            singletonGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            singletonGetter.Enabled = false;
            singletonGetter.Image = MusicTagWinApp.Properties.Resources.picSrcToolStripMenuItem_Image;
            singletonGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            singletonGetter.Name = "picSrcToolStripSplitButton";
            singletonGetter.Size = new System.Drawing.Size(32, 22);
            singletonGetter.Text = "&Picture Sources";
            singletonGetter.ButtonClick += new System.EventHandler(PostInitializer);
            m_ConfigurationGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            m_ConfigurationGetter.Enabled = false;
            m_ConfigurationGetter.Image = MusicTagWinApp.Properties.Resources.lyricSrcToolStripMenuItem_Image;
            m_ConfigurationGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_ConfigurationGetter.Name = "lyricSrcToolStripSplitButton";
            m_ConfigurationGetter.Size = new System.Drawing.Size(32, 22);
            m_ConfigurationGetter.Text = "&Lyric Sources";
            m_ConfigurationGetter.ButtonClick += new System.EventHandler(PushInitializer);
            filterGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            filterGetter.Enabled = false;
            filterGetter.Image = MusicTagWinApp.Properties.Resources.combTagsSrcToolStripMenuItem_Image;
            filterGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            filterGetter.Name = "combTagsSrcToolStripSplitButton";
            filterGetter.Size = new System.Drawing.Size(32, 22);
            filterGetter.Text = "Combination tags";
            filterGetter.ButtonClick += new System.EventHandler(CalcInitializer);
            prototypeGetter.Name = "toolStripSeparator10";
            prototypeGetter.Size = new System.Drawing.Size(6, 25);
            m_TestsGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            m_TestsGetter.Enabled = false;
            m_TestsGetter.Image = MusicTagWinApp.Properties.Resources.batchAutoMatchTagsToolStripButton_Image;
            m_TestsGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_TestsGetter.Name = "batchAutoMatchTagsToolStripButton";
            m_TestsGetter.Size = new System.Drawing.Size(23, 22);
            m_TestsGetter.Text = "&Auto match tags";
            m_TestsGetter.Click += new System.EventHandler(PublishInitializer);
            // The Lrc split button's main part runs Save as Lrc file, and its arrow lists the
            // other five lyric commands.
            m_CodeGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            m_CodeGetter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _BroadcasterGetter, messageGetter, _MerchantGetter, m_ReaderGetter, _ValueGetter });
            m_CodeGetter.Enabled = false;
            m_CodeGetter.Image = MusicTagWinApp.Properties.Resources.batchSaveAsLrcFileToolStripSplitButton_Image;
            m_CodeGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_CodeGetter.Name = "batchSaveAsLrcFileToolStripSplitButton";
            m_CodeGetter.Size = new System.Drawing.Size(32, 22);
            m_CodeGetter.Text = "Save as Lrc file";
            m_CodeGetter.ButtonClick += new System.EventHandler(ResolveInitializer);
            _BroadcasterGetter.Name = "batchReformatTimetagToolStripMenuItem1";
            _BroadcasterGetter.Size = new System.Drawing.Size(220, 22);
            _BroadcasterGetter.Text = "Reformat timetag";
            _BroadcasterGetter.Click += new System.EventHandler(InstantiateRequest);
            messageGetter.Name = "batchRemoveTimetagToolStripMenuItem1";
            messageGetter.Size = new System.Drawing.Size(220, 22);
            messageGetter.Text = "Remove timetag";
            messageGetter.Click += new System.EventHandler(ComputeRequest);
            _MerchantGetter.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem1";
            _MerchantGetter.Size = new System.Drawing.Size(220, 22);
            _MerchantGetter.Text = "Delete lines of blank text";
            _MerchantGetter.Click += new System.EventHandler(AddRequest);
            m_ReaderGetter.Name = "batchDeleteHeadTagsToolStripMenuItem1";
            m_ReaderGetter.Size = new System.Drawing.Size(220, 22);
            m_ReaderGetter.Text = "Delete head tags";
            m_ReaderGetter.Click += new System.EventHandler(StartRequest);
            _ValueGetter.Name = "batchImportLrcFileToolStripMenuItem1";
            _ValueGetter.Size = new System.Drawing.Size(220, 22);
            _ValueGetter.Text = "Import Lrc file";
            _ValueGetter.Click += new System.EventHandler(DeleteRequest);
            threadGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            threadGetter.Enabled = false;
            threadGetter.Image = MusicTagWinApp.Properties.Resources.batchExtractCoverToolStripButton_Image;
            threadGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            threadGetter.Name = "batchExtractCoverToolStripButton";
            threadGetter.Size = new System.Drawing.Size(23, 22);
            threadGetter.Text = "Extract cover";
            threadGetter.Click += new System.EventHandler(FlushInitializer);
            // The batch conversion drop-down, like the other drop-down button, takes its image
            // from the form's resources.
            _FieldTokenizer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _FieldTokenizer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { m_ObserverTokenizer, strategyTokenizer, _ProxyTokenizer, dicTokenizer });
            _FieldTokenizer.Enabled = false;
            _FieldTokenizer.Image = (System.Drawing.Image)(resources.GetObject("batchChschtToolStripButton.Image"));
            _FieldTokenizer.ImageTransparentColor = System.Drawing.Color.Magenta;
            _FieldTokenizer.Name = "batchChschtToolStripButton";
            _FieldTokenizer.Size = new System.Drawing.Size(29, 22);
            _FieldTokenizer.Text = "toolStripDropDownButton1";
            m_ObserverTokenizer.Name = "batchTagsChtToChsToolStripMenuItem1";
            m_ObserverTokenizer.Size = new System.Drawing.Size(249, 22);
            m_ObserverTokenizer.Text = "Convert tags: CHT to CHS";
            m_ObserverTokenizer.Click += new System.EventHandler(SetupInitializer);
            strategyTokenizer.Name = "batchTagsChsToChtToolStripMenuItem1";
            strategyTokenizer.Size = new System.Drawing.Size(249, 22);
            strategyTokenizer.Text = "Convert tags: CHS to CHT";
            strategyTokenizer.Click += new System.EventHandler(WriteInitializer);
            _ProxyTokenizer.Name = "batchFilenameChtToChsToolStripMenuItem1";
            _ProxyTokenizer.Size = new System.Drawing.Size(249, 22);
            _ProxyTokenizer.Text = "Convert filename: CHT to CHS";
            _ProxyTokenizer.Click += new System.EventHandler(ReadInitializer);
            dicTokenizer.Name = "batchFilenameChsToChtToolStripMenuItem1";
            dicTokenizer.Size = new System.Drawing.Size(249, 22);
            dicTokenizer.Text = "Convert filename: CHS to CHT";
            dicTokenizer.Click += new System.EventHandler(PrepareInitializer);
            _InvocationGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            _InvocationGetter.Enabled = false;
            _InvocationGetter.Image = MusicTagWinApp.Properties.Resources.batchFilenameRelToolStripButton_Image;
            // Color.Magenta is the same value as System.Drawing.Color.Magenta, reached through the
            // using directive.
            _InvocationGetter.ImageTransparentColor = Color.Magenta;
            _InvocationGetter.Name = "batchFilenameRelToolStripButton";
            _InvocationGetter.Size = new System.Drawing.Size(23, 22);
            _InvocationGetter.Text = "File name-related";
            _InvocationGetter.Click += new System.EventHandler(CreateInitializer);
            m_ParamGetter.Name = "toolStripSeparator7";
            m_ParamGetter.Size = new System.Drawing.Size(6, 25);
            // The last toolbar button opens Options, with the same handler as the Tools menu item.
            classGetter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            classGetter.Image = MusicTagWinApp.Properties.Resources.optionsToolStripMenuItem_Image;
            classGetter.ImageTransparentColor = System.Drawing.Color.Magenta;
            classGetter.Name = "optionsToolStripButton";
            classGetter.Size = new System.Drawing.Size(23, 22);
            classGetter.Text = "&Options";
            classGetter.Click += new System.EventHandler(MoveInitializer);
            // The column context menu holds one item, Custom Columns, which calls the same
            // DefineRequest as View > Customize columns.
            _CandidateGetter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { m_ParameterGetter });
            _CandidateGetter.Name = "listViewColumnContextMenuStrip";
            _CandidateGetter.Size = new System.Drawing.Size(175, 26);
            m_ParameterGetter.Name = "customColumnsToolStripMenuItem";
            m_ParameterGetter.Size = new System.Drawing.Size(174, 22);
            m_ParameterGetter.Text = "Custom Columns";
            m_ParameterGetter.Click += new System.EventHandler(DefineRequest);
            // The list-item context menu holds ten entries. Each command calls the same handler as
            // its File or Edit menu copy.
            _ManagerGetter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { composerGetter, serviceGetter, m_ExceptionGetter, _PredicateGetter, queueGetter, m_PageGetter, m_IteratorGetter, utilsGetter, _RoleGetter, connectionGetter });
            _ManagerGetter.Name = "listViewItemContextMenuStrip";
            _ManagerGetter.Size = new System.Drawing.Size(165, 208);
            // Save tags in the context menu calls LoginRequest and starts disabled like its other
            // copies.
            composerGetter.Enabled = false;
            composerGetter.Name = "saveToolStripMenuItem1";
            composerGetter.Size = new System.Drawing.Size(164, 22);
            composerGetter.Text = "Save tags";
            composerGetter.Click += new System.EventHandler(LoginRequest);
            // The notify icon's menu holds a single Exit entry.
            errorTokenizer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { m_ProductTokenizer });
            errorTokenizer.Name = "notifyContextMenuStrip";
            errorTokenizer.Size = new System.Drawing.Size(97, 26);
            m_ProductTokenizer.Name = "notifyExitToolStripMenuItem";
            m_ProductTokenizer.Size = new System.Drawing.Size(96, 22);
            m_ProductTokenizer.Text = "&Exit";
            // The notify icon shows this menu on right-click and is made visible as soon as this
            // method runs.
            m_IndexerTokenizer.ContextMenuStrip = errorTokenizer;
            m_IndexerTokenizer.Text = "notifyIcon1";
            m_IndexerTokenizer.Visible = true;
            // MouseClick on the notify icon calls VerifyInitializer for any button, so a right
            // click runs the handler and opens the menu.
            m_IndexerTokenizer.MouseClick += new System.Windows.Forms.MouseEventHandler(VerifyInitializer);
            // Sizes here are given for 96 DPI. With AutoScaleMode Dpi they are scaled by the ratio
            // of the current DPI to 96, so at 144 DPI the 320-pixel column becomes 480.
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            // The client height of 906 is made up of the 25-pixel menu bar, the 25-pixel toolbar
            // and the 856-pixel split container.
            this.ClientSize = new System.Drawing.Size(1589, 906);
            // Docking runs from the last-added control backward. The menu bar docks first at the
            // top, the toolbar under it, and the split container, added first, fills the rest.
            this.Controls.Add(this.contextDefinition);
            this.Controls.Add(this.connectionDefinition);
            this.Controls.Add(this.m_ContainerDefinition);
            // Child controls without their own font inherit Tahoma 9 from the form.
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // IsMdiContainer lets the form host MDI child windows, and MainMenuStrip names the
            // menu bar that child menus merge into.
            this.IsMdiContainer = true;
            this.MainMenuStrip = m_ContainerDefinition;
            // The runtime Name "FormMain" is the string used for lookups and resource keys, not
            // the class name.
            this.Name = "FormMain";
            this.Text = "Music Tag";
            // Each resize of the form calls RegisterInitializer.
            this.SizeChanged += new System.EventHandler(RegisterInitializer);
            // ResumeLayout(false) switches layout back on without running it. The following
            // PerformLayout then runs one pass for those containers whose children size
            // themselves.
            m_ContainerDefinition.ResumeLayout(false);
            m_ContainerDefinition.PerformLayout();
            connectionDefinition.ResumeLayout(false);
            connectionDefinition.PerformLayout();
            itemGetter.ResumeLayout(false);
            _CandidateGetter.ResumeLayout(false);
            _ManagerGetter.ResumeLayout(false);
            errorTokenizer.ResumeLayout(false);
            // The two panels are resumed before the split container's EndInit, and the split
            // container itself after it.
            contextDefinition.Panel1.ResumeLayout(false);
            contextDefinition.Panel2.ResumeLayout(false);
            contextDefinition.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)contextDefinition).EndInit();
            contextDefinition.ResumeLayout(false);
            // The outer column is resumed and laid out before its inner row panels.
            m_ProcessDefinition.ResumeLayout(false);
            m_ProcessDefinition.PerformLayout();
            m_ObserverGetter.ResumeLayout(false);
            proxyGetter.ResumeLayout(false);
            m_IndexerGetter.ResumeLayout(false);
            productGetter.ResumeLayout(false);
            mapperGetter.ResumeLayout(false);
            _TaskGetter.ResumeLayout(false);
            _TaskGetter.PerformLayout();
            m_StatusGetter.ResumeLayout(false);
            _DecoratorTokenizer.ResumeLayout(false);
            _DecoratorTokenizer.PerformLayout();
            definitionTokenizer.ResumeLayout(false);
            m_AttrGetter.ResumeLayout(false);
            customerGetter.ResumeLayout(false);
            _InfoGetter.ResumeLayout(false);
            m_ItemTokenizer.ResumeLayout(false);
            _AdapterGetter.ResumeLayout(false);
            m_TokenizerGetter.ResumeLayout(false);
            m_ModelDefinition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_ServerDefinition).EndInit();
            // The info panel gets a layout pass because its four labels and check box are stacked
            // by the flow engine.
            m_QueueDefinition.ResumeLayout(false);
            m_QueueDefinition.PerformLayout();
            consumerDefinition.ResumeLayout(false);
            poolTokenizer.ResumeLayout(false);
            poolTokenizer.PerformLayout();
            _BaseGetter.ResumeLayout(false);
            _BaseGetter.PerformLayout();
            // The form is resumed last, and its PerformLayout docks the menu bar, toolbar and
            // split container in one final pass.
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
