/*
 * Drives the file list of a tag-editing form: it loads paths through hand-built async state
 * machines, fills row cells from tag data and file facts, keeps duration and size totals for all
 * rows and for selected rows, and enables or disables controls by how many rows are selected.
 * Totals are cached as (duration, size) tuples in the Tag of paramContainer and consumerContainer,
 * so RateParser can redraw both labels without summing again. On a selection change,
 * SelectDispatcher either reads the one selected file in full or adjusts the cached selected
 * totals by a single row. It then calls DestroyDispatcher to set control states, and
 * ReadDispatcher starts proxyContainer, whose later PublishDispatcher handler refreshes the labels
 * and stops it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MusicTag.Descriptors;
using MusicTag.Consumers;
using MusicTag.Maps;
using MusicTagWinApp.Configurations;
using MusicTag.Annotations;

namespace MusicTagWinApp.Structs {
	internal partial class ComposerProductStruct : Form {
		
		#region Methods
		
		/// <summary>
		/// Event handler: shows the ProductContainerConfig dialog and, only on OK, recomputes
		/// totals if OrderProducer accepts the current state, gathers the chosen entries into a
		/// list and starts an async load with a progress RulesProduct.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void WriteParser(Object value, EventArgs caller) {
			
			ServiceIdentifier _LocationContainer = new ServiceIdentifier();
			
			_LocationContainer.interpreterIdentifier = this;
			
			_LocationContainer._ProductIdentifier = new ProductContainerConfig();
			
			// Any result other than OK returns before the list or totals are touched.
			if ( _LocationContainer._ProductIdentifier.CancelAdapter( true , true ) != DialogResult.OK )
				return;
			
			MapParamsCollection _ComposerContainer = new MapParamsCollection();
			
			_ComposerContainer._AdapterIdentifier = _LocationContainer;
			
			if ( OrderProducer( ResolveMerchant() ) ) {
				
				CalcParser();
				
				FillParser( false );
			}
			
			// The list must exist before the ForEach below, because TestSpecification fills it.
			_ComposerContainer.containerIdentifier = new List<ListViewFileSettingFileInfo>();
			
			_LocationContainer._ProductIdentifier.NewAdapter().ForEach( _ComposerContainer.TestSpecification );
			
			EnableMerchant();
			
			RulesProduct _VisibilityContainer = new RulesProduct( DestroyList() );
			
			// CloneParser runs synchronously only until its state machine first suspends, so
			// ValidateContainer may run while loading is still under way.
			CloneParser( _ComposerContainer.containerIdentifier, _VisibilityContainer );
			
			_VisibilityContainer.ValidateContainer();
		}
		
		/// <summary>
		/// Event handler: opens a MerchantParserAnnotation dialog seeded with the current
		/// ResolveMerchant() state; on OK, when SearchProducer accepts it and the state is not in
		/// any-file mode, it clicks objectContainer to run that control's click handler.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void ComputeParser(Object first, EventArgs counter) {
			
			MerchantParserAnnotation _MergeContainer = new MerchantParserAnnotation();
			
			_MergeContainer.RemoveContainer( ResolveMerchant() );
			
			if ( _MergeContainer.ShowDialog() == DialogResult.OK && SearchProducer( _MergeContainer ) && !ResolveMerchant().IsAnyFileMode() )
				objectContainer.PerformClick();
		}
		
		#region Multi-Threads
		
		/// <summary>
		/// Starts an async void operation by hand: the SchemaStruct holds the form, the paths and
		/// the progress object, and Start runs it on the calling thread until its first await.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		[AsyncStateMachine( typeof( SchemaStruct ) )]
		private void CloneParser(IEnumerable< Object > res, RulesProduct attr) {
			
			SchemaStruct _ColumnContainer = default;
			
			_ColumnContainer.interpreterIdentifier = this;
			
			_ColumnContainer.anyFileInfos = res;
			
			_ColumnContainer.frmProgress = attr;
			
			_ColumnContainer.repoIdentifier = AsyncVoidMethodBuilder.Create();
			
			// -1 is the not-yet-started state the state machine begins in.
			_ColumnContainer.implementsIdentifier = -1;
			
			AsyncVoidMethodBuilder builder = _ColumnContainer.repoIdentifier;
			
			builder.Start( ref _ColumnContainer );
		}
		
		/// <summary>
		/// Reloads from the current state, passing file paths in any-file mode and directory paths
		/// otherwise.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void InvokeParser(RulesProduct instance) {
			
			if ( ResolveMerchant().IsAnyFileMode() )
				CloneParser( ResolveMerchant().ToAnyFilePathList(), instance );
			else
				CloneParser( ResolveMerchant().ToDirPathList(), instance );
		}
		
		/// <summary>
		/// Loads the given paths, or PublishList() when item is null, after switching the state to
		/// any-file mode.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void DefineParser(IEnumerable< String > item = null) {
			
			try
			{
				CalcParser();
				
				RulesProduct _LocationContainer = new RulesProduct( DestroyList() );
				
				ResolveMerchant().DisableForDir();
				
				ResolveMerchant().EnableForAnyFile();
				
				EnableMerchant();
				
				CloneParser( item ?? PublishList(), _LocationContainer );
				
				_LocationContainer.ValidateContainer();
			}
			catch ( Exception ex )
			{
				// Only exceptions raised before the async load first suspends reach this catch,
				// and they are only written to the console.
				Console.WriteLine( @"AddFilesFromParams error:" + ex.Message );
			}
		}
		
		#endregion
		
		#region Metadata
		
		/// <summary>
		/// Redraws both total labels from their cached tuples; a label whose Tag holds no tuple
		/// shows zero duration and size.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void RateParser() {
			
			ValueTuple< Int64, Int64 > _ProccesorContainer = consumerContainer.Tag is ValueTuple< Int64, Int64 > selectedTotals ? selectedTotals : new ValueTuple< Int64, Int64 >( 0, 0 );
			
			consumerContainer.Text = String.Format( "{0} ({1} | {2})" , queueContainer.SelectedItems.Count , StubResolver.CallParams( _ProccesorContainer.Item1 ) , MusicTag.Consumers.RuleResolver.PrintParams( _ProccesorContainer.Item2 ) );
			
			ValueTuple< Int64, Int64 > _ContextContainer = paramContainer.Tag is ValueTuple< Int64, Int64 > allTotals ? allTotals : new ValueTuple< Int64, Int64 >( 0, 0 );
			
			paramContainer.Text = String.Format( "{0} ({1} | {2})" , queueContainer.Items.Count , StubResolver.CallParams( _ContextContainer.Item1 ) , MusicTag.Consumers.RuleResolver.PrintParams( _ContextContainer.Item2 ) );
		}
		
		/// <summary>
		/// Gives one row's duration and file size: size is the length of the file at the row's Tag
		/// path, or 0 if it is missing, and duration is the durationinms cell's Tag when that is an
		/// Int32, else 0.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void ViewParser(ListViewItem setup , out Int64 pred , out Int64 tag) {
			
			Int32 _ProductIdentifier = queueContainer.Columns[ "durationinms" ].Index;
			
			FileInfo _WatcherContainer = new FileInfo( setup.Tag as String );
			
			tag = ( _WatcherContainer.Exists ? _WatcherContainer.Length : 0 );
			
			Object durationTag = ( (ListViewItem.ListViewSubItem) ExcludeProducer( setup.SubItems , _ProductIdentifier ) ).Tag;
			
			pred = durationTag is Int32 duration ? duration : 0;
		}
		
		/// <summary>
		/// When isres is true, only selected rows are summed and only the selected label and its
		/// cache change; when false, every row is summed once and both labels and caches are
		/// rewritten.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void FillParser(Boolean isres) {
			
			Int64 allDuration = 0 , allSize = 0 , selectedDuration = 0 , selectedSize = 0;
			
			Int64 duration;
			Int64 size;
			
			if ( isres )
			{
				foreach ( ListViewItem item in queueContainer.SelectedItems )
				{
					ViewParser( item , out duration , out size );
					
					selectedDuration += duration;
					
					selectedSize += size;
				}
			}
			else
			{
				// Example: rows lasting 1000, 2000 and 3000 ms with only the second selected give
				// all totals of 6000 ms and selected totals of 2000 ms.
				foreach ( ListViewItem item in queueContainer.Items )
				{
					ViewParser( item , out duration , out size );
					
					allDuration += duration;
					
					allSize += size;
					
					if ( !item.Selected )
						continue;
					
					selectedDuration += duration;
					
					selectedSize += size;
				}
				
				paramContainer.Text = String.Format( "{0} ({1} | {2})" , queueContainer.Items.Count , StubResolver.CallParams( allDuration ) , ResetProducer( allSize ) );
				
				paramContainer.Tag = new ValueTuple< Int64, Int64 >( allDuration , allSize );
			}
			
			consumerContainer.Text = String.Format( "{0} ({1} | {2})" , SetProducer( queueContainer.SelectedItems ) , StubResolver.CallParams( selectedDuration ) , MusicTag.Consumers.RuleResolver.PrintParams( selectedSize ) );
			
			consumerContainer.Tag = new ValueTuple< Int64, Int64 >( selectedDuration , selectedSize );
		}
		
		#region Multi-Threads
		
		/// <summary>
		/// Same hand-started async pattern as CloneParser, run over a list of file names with a
		/// progress object.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		[AsyncStateMachine( typeof( InterpreterStub ) )]
		private void ForgotParser(List< String > names, RulesProduct cfg) {
			
			InterpreterStub _InterpreterContainer = default;
			
			_InterpreterContainer.andSpec2 = this;
			
			_InterpreterContainer.fileNames = names;
			
			_InterpreterContainer.frmProgress = cfg;
			
			_InterpreterContainer.asList = AsyncVoidMethodBuilder.Create();
			
			_InterpreterContainer.orClauses = -1;
			
			AsyncVoidMethodBuilder builder = _InterpreterContainer.asList;
			
			builder.Start( ref _InterpreterContainer );
		}
		
		#endregion
		
		/// <summary>
		/// Writes one row's cells in column order, taking each value from tag first and otherwise
		/// from ivk when it reads as valid; a missing value becomes an empty string.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void PrintParser(ListViewItem v, StubResolver ivk , Dictionary< String , String > tag) {
			
			Int32 index = 0;
			
			foreach ( DecoratorAlgoMap.ColumnHeaderInfo column in ChangeMerchant() )
			{
				String value;
				if ( !tag.TryGetValue( column.Name , out value ) && ivk != null && ivk.RateIdentifier() )
				{
					value = ivk.UpdateParams( column.Name );
				}
				
				if ( value == null )
				{
					value = "";
				}
				
				// Length is taken before truncation, so the comment cell's Tag keeps the full
				// length: a 35-character comment shows 20 characters and stores 35.
				Int32 length = value.Length;
				
				if ( column.Name == "lyrics" || column.Name == "comment" )
				{
					if ( value.Length > 20 )
					{
						value = value.Substring( 0 , 20 ).Trim();
					}
				}
				
				// Cell position follows the column order, so the row must have at least as many
				// cells as ChangeMerchant() yields columns.
				ListViewItem.ListViewSubItem listViewSubItem = v.SubItems[ index ];
				
				// Cells whose text is unchanged are not rewritten, and their Tag is left as it
				// was.
				if ( listViewSubItem.Text != value )
				{
					listViewSubItem.Text = value;
					
					if ( column.Name == "durationinms" && value != "" )
					{
						listViewSubItem.Tag = ivk[ column.Name ];
					}
					
					if ( column.Name == "comment" )
					{
						listViewSubItem.Tag = length;
					}
				}
				
				index++;
			}
			
			// A row turns red when ivk is null or not valid, and goes back to the window text
			// color once it reads as valid again.
			if ( ivk != null && ivk.RateIdentifier() )
			{
				if ( v.ForeColor == Color.Red )
				{
					v.ForeColor = SystemColors.WindowText;
					
					return;
				}
			}
			else if ( v.ForeColor != Color.Red )
			{
				v.ForeColor = Color.Red;
			}
		}
		
		/// <summary>
		/// Fills a row from the tag reader, with the file name, folder and write time of its path
		/// taking precedence over tag values.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void LogoutParser(ListViewItem info , StubResolver pol) {
			
			PrintParser( info , pol , ResolveParser( new FileInfo( pol.CreateParams() ) ) );
		}
		
		/// <summary>
		/// Returns values for the filename, filedir and updatetime columns; updatetime is formatted
		/// as yyyy/MM/dd HH:mm:ss and is empty when the file does not exist.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private Dictionary< String , String > ResolveParser(FileInfo asset) {
			
			if ( asset.Exists )
				return new Dictionary< String , String > {
					{ "filename" , asset.Name } ,
					{ "filedir" , asset.DirectoryName } ,
					{ "updatetime" , asset.LastWriteTime.ToString( "yyyy/MM/dd HH:mm:ss" ) }
				};
			
			return new Dictionary< String , String > {
				{ "filename" , asset.Name } ,
				{ "filedir" , asset.DirectoryName } ,
				{ "updatetime" , "" }
			};
		}
		
		/// <summary>
		/// Hand-started async operation over ProccesorList entries; the flags, the optional message
		/// pair and ismap4 are stored on the state machine for use as it runs.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		[AsyncStateMachine( typeof( SpecificationContainer ) )]
		private void RevertParser(ProccesorList[] asset, RulesProduct col, Boolean compareconsumer, Boolean insertconfig2, (String , Boolean)? prevMsgWrapper = null , Boolean ismap4 = false) {
			
			SpecificationContainer _InterceptorIdentifier = default;
			
			_InterceptorIdentifier.m_TokenAdapter = this;
			
			_InterceptorIdentifier.itemInfos = asset;
			
			_InterceptorIdentifier.frmProgress = col;
			
			_InterceptorIdentifier.showErrorMessageBox = compareconsumer;
			
			_InterceptorIdentifier.refreshStatusAllInfo = insertconfig2;
			
			_InterceptorIdentifier.prevMsgWrapper = prevMsgWrapper;
			
			_InterceptorIdentifier.listForMirror = ismap4;
			
			_InterceptorIdentifier.m_BrokerInterpreter = AsyncVoidMethodBuilder.Create();
			
			_InterceptorIdentifier.m_StubIdentifier = -1;
			
			AsyncVoidMethodBuilder builder = _InterceptorIdentifier.m_BrokerInterpreter;
			
			builder.Start( ref _InterceptorIdentifier );
		}
		
		#endregion
		
		#region Dispatchers
		
		/// <summary>
		/// Selection-change handler. With exactly one selected row it reads that file's tags in
		/// full, with none it clears the gathered values and zeroes the selected totals, and with
		/// more it only shifts the cached selected totals by the row that changed.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void SelectDispatcher(Object key , ListViewItemSelectionChangedEventArgs ivk) {
			
			InterpreterServiceMock _InterceptorIdentifier = new InterpreterServiceMock();
			
			_InterceptorIdentifier._SingletonIdentifier = this;
			
			_InterceptorIdentifier.m_InterceptorIdentifier = ivk;
			
			Int32 one = SetProducer( queueContainer.SelectedItems );
			
			// Bound to CreateSpecification; the callback passed with it decides how each column
			// value is recorded.
			Action< ListViewItem , Action< String , Dictionary< String , Int32 > , List< (String , Boolean) > , String > > action = _InterceptorIdentifier.CreateSpecification;
			
			if ( one == 1 )
			{
				proxyContainer.Stop();
				
				// Empties every dictionary and list pair from CheckMerchant() before they are
				// filled again from the single selected file.
				MusicTag.Consumers.PageSystemConsumer.InsertResolver(
					CheckMerchant().Values ,
					delegate((Dictionary< String , Int32 > _ContextContainer , List< (String , Boolean) > _EditionContainer) entry )
					{
						entry._ContextContainer.Clear();
						
						entry._EditionContainer.Clear();
					}
				);
				
				ListViewItem _CreatorIdentifier = queueContainer.SelectedItems[ 0 ];
				
				// The reader is disposed at the end of this block, after the row, the value counts
				// and the totals have used it.
				using ( StubResolver _WatcherContainer = new StubResolver( _CreatorIdentifier.Tag as String ) )
				{
					if ( _WatcherContainer.RateIdentifier() )
					{
						_WatcherContainer.ViewIdentifier();
						
						StartProducer( _WatcherContainer );
						
						_WatcherContainer.FillIdentifier();
						
						_WatcherContainer.ResolveIdentifier();
						
						CountProducer( _WatcherContainer );
					}
					
					LogoutParser( _CreatorIdentifier , _WatcherContainer );
					
					// Counts column values: blank or whitespace values share the "" bucket, and a
					// value seen for the first time is also appended to the list with false. For
					// example, "Rock", "Rock" and " " give counts Rock:2 and "":1, with a list of
					// (Rock,false) and ("",false).
					action.Invoke( _CreatorIdentifier , ( column , map , list , colVal ) =>
					{
						if ( String.IsNullOrWhiteSpace( colVal ) )
						{
							colVal = "";
						}
						
						Int32 count;
						
						if ( map.TryGetValue( colVal , out count ) )
						{
							count++;
							
							map[ colVal ] = count;
							
							return;
						}
						
						map.Add( colVal , 1 );
						
						list.Add( ( colVal , false ) );
					} );
					
					UpdateDispatcher( _WatcherContainer );
					
					FillParser( true );
				}
				
				// This path returns early, so ReadDispatcher is not called and proxyContainer
				// stays stopped.
				DestroyDispatcher();
				
				return;
			}
			
			if ( one <= 0 )
			{
				MusicTag.Consumers.PageSystemConsumer.InsertResolver(
					CheckMerchant().Values ,
					delegate((Dictionary< String , Int32 > _ContextContainer , List< (String , Boolean) > _EditionContainer) entry )
					{
						entry._ContextContainer.Clear();
						
						entry._EditionContainer.Clear();
					}
				);
				
				RevertRef( consumerContainer , new ValueTuple< Int64, Int64 >( 0, 0 ) );
			}
			else
			{
				// Only the row whose selection changed is read, which avoids summing every
				// selected row again.
				ListViewItem _ItemContainer = _InterceptorIdentifier.m_InterceptorIdentifier.Item;
				
				action.Invoke( _ItemContainer , _InterceptorIdentifier.DeleteSpecification );
				
				ValueTuple< Int64, Int64 > tuple = consumerContainer.Tag is ValueTuple< Int64, Int64 > stored ? stored : new ValueTuple< Int64, Int64 >( 0, 0 );
				
				Int64 _LocationContainer = tuple.Item1;
				
				Int64 _WordContainer = tuple.Item2;
				
				Int64 duration;
				Int64 size;
				
				// Example: cached (5000 ms, 8000000 bytes) and a deselected row of (2000, 3000000)
				// give (3000, 5000000).
				ViewParser( _ItemContainer , out duration , out size );
				
				if ( _InterceptorIdentifier.m_InterceptorIdentifier.IsSelected )
				{
					_LocationContainer += duration;
					
					_WordContainer += size;
				}
				else
				{
					_LocationContainer -= duration;
					
					_WordContainer -= size;
				}
				
				// Both totals are clamped at zero, because subtracting can go below zero if the
				// cache is behind the real selection.
				if ( _LocationContainer < 0 )
				{
					_LocationContainer = 0;
				}
				
				if ( _WordContainer < 0 )
				{
					_WordContainer = 0;
				}
				
				RevertRef( consumerContainer , new ValueTuple< Int64, Int64 >( _LocationContainer , _WordContainer ) );
			}
			
			// proxyContainer is started so that PublishDispatcher later refreshes the labels.
			ReadDispatcher();
			
			DestroyDispatcher();
		}
		
		/// <summary>
		/// Sets control states from the selection count: the first group is enabled for one or more
		/// selected rows, the second only for exactly one, and some controls are set through
		/// AwakeProducer instead of Enabled.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void DestroyDispatcher()
		{
			Int32 one = queueContainer.SelectedItems.Count;
			
			if ( one > 0 )
			{
				m_ConsumerInterpreter.Enabled = true;
				
				m_BridgeContainer.Enabled = true;
				
				policyContainer.Enabled = true;
				
				m_ProducerContainer.Enabled = true;
				
				_ExporterContainer.Enabled = true;
				
				pageContainer.Enabled = true;
				
				AwakeProducer( m_TagContainer , true );
				
				AwakeProducer( m_SpecificationContainer , true );
				
				_ListenerContainer.Enabled = true;
				
				m_RefContainer.Enabled = true;
				
				_VisitorContainer.Enabled = true;
				
				_InstanceInterpreter.Enabled = true;
				
				m_RulesContainer.Enabled = true;
				
				_InstanceContainer.Enabled = true;
				
				statusContainer.Enabled = true;
				
				baseContainer.Enabled = true;
				
				_ClassContainer.Enabled = true;
				
				AwakeProducer( _ComparatorAdapter , true );
				
				AwakeProducer( _SchemaContainer , true );
			}
			else
			{
				m_ConsumerInterpreter.Enabled = false;
				
				m_BridgeContainer.Enabled = false;
				
				policyContainer.Enabled = false;
				
				m_ProducerContainer.Enabled = false;
				
				_ExporterContainer.Enabled = false;
				
				pageContainer.Enabled = false;
				
				m_TagContainer.Enabled = false;
				
				m_SpecificationContainer.Enabled = false;
				
				_ListenerContainer.Enabled = false;
				
				m_RefContainer.Enabled = false;
				
				_VisitorContainer.Enabled = false;
				
				_InstanceInterpreter.Enabled = false;
				
				m_RulesContainer.Enabled = false;
				
				_InstanceContainer.Enabled = false;
				
				statusContainer.Enabled = false;
				
				baseContainer.Enabled = false;
				
				AwakeProducer( _ClassContainer , false );
				
				AwakeProducer( _ComparatorAdapter , false );
				
				_SchemaContainer.Enabled = false;
			}
			
			if ( one == 1 )
			{
				m_FilterContainer.Enabled = true;
				
				m_StubContainer.Enabled = true;
				
				_ProccesorContainer.Enabled = true;
				
				methodContainer.Enabled = true;
				
				m_RegContainer.Enabled = true;
				
				descriptorContainer.Enabled = true;
				
				m_ValueContainer.Enabled = true;
				
				procContainer.Enabled = true;
				
				AwakeProducer( errorContainer , true );
				
				_PrototypeContainer.Enabled = true;
				
				m_TokenizerAdapter.Enabled = true;
				
				specificationAdapter.Enabled = true;
				
				m_ReaderContainer.Enabled = true;
				
				m_ManagerContainer.Enabled = true;
				
				m_WatcherContainer.Enabled = true;
				
				_InvocationContainer.Enabled = true;
			}
			else
			{
				m_FilterContainer.Enabled = false;
				
				m_StubContainer.Enabled = false;
				
				_ProccesorContainer.Enabled = false;
				
				AwakeProducer( methodContainer , false );
				
				AwakeProducer( m_RegContainer , false );
				
				descriptorContainer.Enabled = false;
				
				m_ValueContainer.Enabled = false;
				
				procContainer.Enabled = false;
				
				errorContainer.Enabled = false;
				
				AwakeProducer( _PrototypeContainer , false );
				
				m_TokenizerAdapter.Enabled = false;
				
				specificationAdapter.Enabled = false;
				
				m_ReaderContainer.Enabled = false;
				
				m_ManagerContainer.Enabled = false;
				
				m_WatcherContainer.Enabled = false;
				
				_InvocationContainer.Enabled = false;
			}
			
			// These two controls follow ServerProduct.StartAdapter() and do not depend on the
			// selection.
			m_TokenAdapter.Enabled = MusicTagWinApp.Configurations.ServerProduct.StartAdapter();
			
			AwakeProducer( serviceAdapter , m_TokenAdapter.Enabled );
		}
		
		/// <summary>
		/// Starts proxyContainer only when it is not already enabled, so calling this again does
		/// not restart it.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void ReadDispatcher()
		{
			if ( !proxyContainer.Enabled )
			
				proxyContainer.Start();
		}
		
		/// <summary>
		/// Handler: calls UpdateDispatcher with null, redraws the labels from the cached totals and
		/// stops proxyContainer, so each start leads to one refresh.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void PublishDispatcher(Object last , EventArgs connection )
		{
			UpdateDispatcher( null );
			
			RateParser();
			
			proxyContainer.Stop();
		}
		
		/// <summary>
		/// Stopping before Start makes every call restart decoratorAdapter, even when it is already
		/// running.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void InterruptDispatcher()
		{
			if ( decoratorAdapter.Enabled )
			
				decoratorAdapter.Stop();
			
			decoratorAdapter.Start();
		}
		
		#endregion
		
		#endregion
	}
}
