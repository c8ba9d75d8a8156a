/*
 * A print-service step where the user places the selected photos into a frame layout picked by
 * category, registers each finished frame with a copy count, and navigates back to photo selection
 * or on to layout editing. Setting SelectedCategory loads that category's frames into LayoutList.
 * LoadFrames then sets SelectedLayout, which rebuilds DetailVM, the editor for the chosen frame.
 * After a layout change or a registration, unregistered photos are attached starting from the
 * selected photo, and UpdatePhotoState marks each photo as editing or registered. Registered
 * frames live in the model's FrameDataList, which is exposed read-only here. The last-used
 * category, the last-used frame and the auto-attach flag are written back to AppInstanceSettings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PRIVARA.OrderController.Imaging;
using PRIVARA.OrderController.Logging;
using FenriDex;
using FenriDex.Model;
using PRIVARA.LayoutManager.Model;
using PRIVARA.LayoutManager.Model.Storage;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
	internal class EditFrameViewModel : PrintServiceViewModelBase
	{
		/// <summary>
		/// The order of these steps matters. PhotoListView, LayoutList and RegistedFrameList must
		/// exist before SelectedCategory is set, because that setter clears and fills LayoutList
		/// and selects a layout, whose continuation reads the photo and registered-frame lists.
		/// </summary>
		public EditFrameViewModel(ServiceModel model)
			: base(model)
		{
			// Each photo is taken from the model's WorkingPath of the selected photos, and the
			// first one starts out selected.
			this.PhotoList = new ObservableCollection<RegistablePhoto>();
			foreach (var photo in this.model.SelectedPhotoList.Select(o => o.WorkingPath))
				this.PhotoList.Add(new RegistablePhoto(photo));
			this.PhotoListView = new BaseLibrary.Common.MultiSelectCollectionView<RegistablePhoto>(this.PhotoList);
			this.PhotoListView.SelectItem(this.PhotoList.FirstOrDefault());

			var settingValues = AppInstanceSettings.Instance;

			this.IsAutoAttachImage = settingValues.IsAutoAttachImages;
			this.CategoryList = this.model.GetCategoryList();
			this.LayoutList = new ObservableCollection<FrameListItemViewModel>();
			this.RegistedFrameList = new ReadOnlyObservableCollection<FrameData>(this.model.FrameDataList);
			this.RegistedFrameView = new BaseLibrary.Common.MultiSelectCollectionView<FrameData>(this.RegistedFrameList);

			var lastUsedCategory = AppInstanceSettings.Instance;
			int? selectedID = lastUsedCategory.LastUsedCategory;
			string selectedFrame = lastUsedCategory.LastUsedFrame;

			//カテゴリの初期値を設定
			// A saved category that no longer exists falls back to the first one.
			this.SelectedCategory = this.CategoryList.FirstOrDefault(o => o.CategoryId == selectedID) ?? this.CategoryList.FirstOrDefault();

			// With no saved frame, the first loaded layout's path is used, or null when the
			// category has no frames. If the saved path is not in LayoutList, SelectedLayout
			// becomes null; OnSelectedLayoutChanged then returns early, so DetailVM keeps the
			// editor built for the first frame.
			selectedFrame = selectedFrame ?? this.LayoutList.FirstOrDefault()?.Frame.Path;
			//選択アイテムの初期値を設定
			this.SelectedLayout = this.LayoutList.FirstOrDefault(o => o.Frame.Path == selectedFrame);
		}

		#region プロパティ
		private ObservableCollection<RegistablePhoto> photoList;
		public ObservableCollection<RegistablePhoto> PhotoList
		{
			get {return photoList;}
			set { SetProperty(ref photoList, value); }
		}
		
		public BaseLibrary.Common.MultiSelectCollectionView<RegistablePhoto> PhotoListView { get; set; }

		private ReadOnlyObservableCollection<FrameData> registedFrameList;
		public ReadOnlyObservableCollection<FrameData> RegistedFrameList
		{
			get { return registedFrameList; }
			set { SetProperty(ref registedFrameList, value); }
		}

		public BaseLibrary.Common.MultiSelectCollectionView<FrameData> RegistedFrameView { get; set; }


		private CategoryList categoryList;
		public CategoryList CategoryList
		{
			get { return categoryList; }
			set { SetProperty(ref categoryList, value); }
		}

		private CategoryInfo selectedCategory;
		public CategoryInfo SelectedCategory
		{
			get { return selectedCategory; }
			set
			{
				SetProperty(ref selectedCategory, value);
				OnSelectedCategoryChanged();
			}
		}
		/// <summary>
		/// Keeps only frames whose Categories contain the selected id. The wait cursor is cleared
		/// in finally even if loading throws, and in that case the category is not saved because
		/// the save comes after the load.
		/// </summary>
		void OnSelectedCategoryChanged()
		{
			if (this.SelectedCategory == null)
				return;
			var categoryID = this.SelectedCategory.CategoryId;
			var layoutList = this.model.GetFrameList().Where(o => o.Categories.Any(i => i == categoryID));

			try
			{
				System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
				LoadFrames(layoutList);
			}
			finally
			{
				System.Windows.Input.Mouse.OverrideCursor = null;
			}

			var lastUsedSettingValues = AppInstanceSettings.Instance;
		    lastUsedSettingValues.LastUsedCategory = this.SelectedCategory.CategoryId;
		}

		private ObservableCollection<FrameListItemViewModel> layoutList;
		public ObservableCollection<FrameListItemViewModel> LayoutList
		{
			get { return layoutList; }
			set { SetProperty(ref layoutList, value); }
		}

		private FrameListItemViewModel selectedLayout;
		public FrameListItemViewModel SelectedLayout
		{
			get { return selectedLayout; }
			set
			{
				SetProperty(ref selectedLayout, value);
				OnSelectedLayoutChanged();
			}
		}
		/// <summary>
		/// Builds a new editor for the chosen frame. It uses the registered fonts, the correction
		/// step, the system order comment and the frame file path.
		/// </summary>
		void OnSelectedLayoutChanged()
		{
			if (this.SelectedLayout == null)
				return;
			//フレーム編集画面を作り直す
			var storage = this.model.StorageAdapter;
			this.DetailVM = new EditFrameDetailViewModel()
			{
				FontList = this.FontList,
				CorrectionStep = this.CorrectionStep,
				FrameComment = storage.GetSystemSettings().OrderComment,
				LayoutPath = storage.SelectFrameFilePath(this.SelectedLayout.Frame),
			};

			// FromCurrentSynchronizationContext must run on the UI thread, so the continuation
			// below runs there after the short thread-pool delay.
			var ui = System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext();
			// The frame is kept here, since SelectedLayout may be null by the time the
			// continuation runs.
			var frame = this.SelectedLayout.Frame;
			System.Threading.Tasks.Task.Run(async () =>
			{
				await System.Threading.Tasks.Task.Delay(10);//レイアウトが生成されるまで待機
			})
			.ContinueWith(async (_) =>
			{
				await this.AutoAttachImagesAsync();

				//設定を保存する
				var setting = AppInstanceSettings.Instance;
				setting.LastUsedFrame = frame.Path;

				UpdatePhotoState();

				// The handler is added to the DetailVM current when the continuation runs, so
				// photo states refresh whenever that editor's image items change.
				this.DetailVM.OnImageItemChanged += (s, e) =>
				{
					this.UpdatePhotoState();
				};

				this.ShowRulerGrid = false;
			}, ui);
		}

		/// <summary>
		/// The old editor's ImageDropped handler is detached before replacement, so only the
		/// current editor routes drops into this view model.
		/// </summary>
		private EditFrameDetailViewModel detailVM;
		public EditFrameDetailViewModel DetailVM
		{
			get { return detailVM; }
			set
			{
				if(detailVM != null)
				{
					detailVM.ImageDropped -= detailVM_ImageDropped;
				}
				SetProperty(ref detailVM, value);
				if (detailVM != null)
				{
					detailVM.ImageDropped += detailVM_ImageDropped;
				}
			}
		}

		/// <summary>
		/// The drop payload's text is parsed as an absolute URI and compared with each photo path
		/// as a URI. For example, with A and B selected, dropping B attaches both A and B, while
		/// dropping an unselected C attaches only the matching C.
		/// </summary>
		private void detailVM_ImageDropped(object sender, DropEventArgs e)
		{
			var photos = this.PhotoListView.SelectedItems;
			//D&D
			var data = e.DropItem as System.Windows.IDataObject;
			if (data == null)
				return;

			string text = data.GetData(System.Windows.DataFormats.Text) as string;
			Uri droppItemPath = new Uri(text, UriKind.Absolute);

			bool isIncludeCurrentSelection = photos.Any(o => droppItemPath == new Uri(o.Path, UriKind.Absolute));
			if (isIncludeCurrentSelection)
			{
				AttachImages(photos);
				return;
			}

			var attachList = this.PhotoList.Where(o => droppItemPath == new Uri(o.Path, UriKind.Absolute));
			AttachImages(attachList);
		}

		/// <summary>
		/// Starts at 1 and is passed to CreateFrameData as the copies of each registered frame.
		/// </summary>
		private int copyCount = 1;
		public int CopyCount
		{
			get { return copyCount; }
			set { SetProperty(ref copyCount, value); }
		}

		/// <summary>
		/// Every assignment, including the constructor's initial one, is also written to the app
		/// settings.
		/// </summary>
		private bool isAutoAttachImage;
		public bool IsAutoAttachImage
		{
			get { return isAutoAttachImage; }
			set
			{
				SetProperty(ref isAutoAttachImage, value);
				var setting = AppInstanceSettings.Instance;
				setting.IsAutoAttachImages = value;
			}
		}

		/// <summary>
		/// Guards AutoAttachImagesAsync so that a second call made while one is running returns at
		/// once.
		/// </summary>
		private bool isAttaching;
		public bool IsAttaching
		{
			get { return isAttaching; }
			set { SetProperty(ref isAttaching, value); }
		}

		private bool showRulerGrid;
		public bool ShowRulerGrid
		{
			get { return showRulerGrid; }
			// Turning the grid off removes the adorner from the element last given one. The
			// layout-change continuation does this after each new frame is opened.
			set { SetProperty(ref showRulerGrid, value);
			if (value == false)
			{
				if (this._adornedElement != null)
				{
					this.SetGridAdorner(this._adornedElement, null);
				}
			}
			}
		}

		/// <summary>
		/// Both of these are read from the model's system settings on every access and are handed
		/// to each new DetailVM.
		/// </summary>
		public ObservableCollection<System.Windows.Media.FontFamily> FontList {
			get
			{
				return model.GetSystemSettingInfo().RegistedFontList;
			}
		}

		public int CorrectionStep
		{
			get
			{
				return model.GetSystemSettingInfo().CorrectionStep;
			}
		}

		/// <summary>
		/// The element most recently given a ruler grid; it is kept so the grid can be removed when
		/// ShowRulerGrid is set to false.
		/// </summary>
		private System.Windows.UIElement _adornedElement;

		private BaseLibrary.Common.RelayCommand<System.Windows.UIElement> showRulerGridChangedCommand;
		public BaseLibrary.Common.RelayCommand<System.Windows.UIElement> ShowRulerGridChangedCommand
		{
			get
			{
				return showRulerGridChangedCommand
					?? (showRulerGridChangedCommand = new BaseLibrary.Common.RelayCommand<System.Windows.UIElement>(ShowRulerGridChanged));
			}
		}

		/// <summary>
		/// The command parameter is the element to decorate. When the grid is on, a ruler grid with
		/// a division step of 70 is sized to the current frame; when it is off, any adorner is
		/// removed.
		/// </summary>
		private void ShowRulerGridChanged(System.Windows.UIElement parameter)
		{
			if (this.ShowRulerGrid)
			{
				var adorner = new PRIVARA.OrderController.Imaging.RulerGridAdorner(parameter)
				{
					DivisionStep = 70,
					SubGridPen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Gray, 0.5) { DashStyle = System.Windows.Media.DashStyles.DashDot, },
					TextBrush = System.Windows.Media.Brushes.Black,
				};
				var size = this.DetailVM.FrameSize;
				adorner.PaperWidth = size.Width;
				adorner.PaperHeight = size.Height;
				this.SetGridAdorner(parameter, adorner);
				this._adornedElement = parameter;
			}
			else
			{
				this.SetGridAdorner(parameter, null);
			}
		}
		#endregion

		#region private method
		// Gridを生成・アタッチ(新しくフレームが開かれた時などに呼ぶ)
		private void SetGridAdorner(System.Windows.UIElement element, GridAdorner newGrid)
		{
			// Setting the grid is a no-op for a null element or for an element without an adorner
			// layer.
			if (element == null)
				return;
			System.Windows.Documents.AdornerLayer adornerLayer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(element);

			// 登録がない場合
			if (adornerLayer == null)
				return;

			// 既存のGridを削除
			System.Windows.Documents.Adorner[] adorners = adornerLayer.GetAdorners(element);
			// GetAdorners returns null when the element has none. Otherwise only the first adorner
			// is removed before the new one is added, and passing a null grid just removes it.
			if (adorners != null)
			{
				var oldAdorner = adorners[0];
				adornerLayer.Remove(oldAdorner);
			}

			if (newGrid == null)
				return;

			// Gridを登録
			adornerLayer.Add(newGrid);
		}

		// フレーム一覧を読み込む
		void LoadFrames(IEnumerable<FrameInfo> frameList)
		{
			// Each frame is loaded on a 152 by 102 page, and only frames whose OriginalLayout
			// loaded are listed with their thumbnail.
			this.LayoutList.Clear();
			int loadedCount = 0;
			foreach (var frame in frameList)
			{
				var layout = new Layout() { PageWidth = 152d, PageHeight = 102d };
				layout.LoadLayout(this.model.StorageAdapter.SelectFrameFilePath(frame));
				if (layout.OriginalLayout != null)
				{
					this.LayoutList.Add(new FrameListItemViewModel() { Frame = frame, Thumbnail = layout.Thumbnail });
				}
				// The count includes frames that failed to load. For example, after the 50th and
				// 100th frames a full collection runs twice around a finalizer wait, freeing
				// memory between batches.
				loadedCount++;
				// 一定数ごとにメモリを解放する
				if (loadedCount % 50 == 0)
				{
					GC.Collect();
					GC.WaitForPendingFinalizers();
					GC.Collect();
				}
			}
			// Selecting the first item rebuilds DetailVM; for an empty category this sets null,
			// and the previous editor stays.
			this.SelectedLayout = this.LayoutList.FirstOrDefault();
		}
		#endregion

		#region Update States
		/// <summary>
		/// A photo counts as registered when any slot of any registered frame holds its exact path,
		/// with empty slots skipped. It counts as editing when the current editor uses an image
		/// whose LocalPath equals it. DetailVM must already be set.
		/// </summary>
		public void UpdatePhotoState()
		{
			//写真リストのステータスを更新する
			//登録済み写真のリスト
			var usedPhotoList = this.registedFrameList
				.SelectMany(o => o.PhotoList)
				.Where(o => o != null)
				.Select(o => o.PhotoPath)
				.ToList();
			//現在編集中の写真のリスト
			var editingPhotoList = this.DetailVM.CurrentUsedImages;
			foreach (var photo in this.PhotoList)
			{
				photo.IsEditing = editingPhotoList.Any(o => o.LocalPath == photo.Path);
				photo.IsRegisted = usedPhotoList.Any(o => o == photo.Path);
			}
		}

		#endregion
		#region Navigation Commands

		/// <summary>
		/// Next is enabled only while at least one frame is registered. Regist and Remove re-raise
		/// CanExecuteChanged after changing the list.
		/// </summary>
		private BaseLibrary.Common.RelayCommand nextCommand;
		public BaseLibrary.Common.RelayCommand NextCommand
		{
			get
			{
				return nextCommand
					?? (nextCommand = new BaseLibrary.Common.RelayCommand(Next, () => this.RegistedFrameList.Count() != 0));
			}
		}
		void Next()
		{
			var page = new EditLayoutViewModel(this.model);
			this.Navigate(page);
		}

		private BaseLibrary.Common.RelayCommand prevCommand;
		public BaseLibrary.Common.RelayCommand PrevCommand
		{
			get
			{
				return prevCommand
					?? (prevCommand = new BaseLibrary.Common.RelayCommand(Prev));
			}
		}
		void Prev()
		{
			var page = new SelectPhotoViewModel(this.model);
			this.Navigate(page);
		}

		private BaseLibrary.Common.RelayCommand registCommand;
		public BaseLibrary.Common.RelayCommand RegistCommand
		{
			get
			{
				return registCommand
					?? (registCommand = new BaseLibrary.Common.RelayCommand(Regist));
			}
		}
		/// <summary>
		/// Photo states are updated before the auto-attach, so photos just registered are skipped
		/// by its IsRegisted filter and the next empty frame gets fresh photos. Being async void,
		/// an exception after the await surfaces on the UI context.
		/// </summary>
		async void Regist()
		{
			//カスタマイズ衝撃・ビネットを保存
			var imageSouce = this.DetailVM.LayoutVM.SelectedImage;
			if (imageSouce != null)
			{
				var setting = PRIVARA.LayoutManager.Model.AppInstanceSettings.Instance;
				setting.SaveCorrectionParam(imageSouce.Parameter);
				PRIVARA.OrderController.Logging.Log.OutputLog(PRIVARA.OrderController.Logging.LogLevel.Debug, "Save CorrectionParam{0}", imageSouce.Parameter.Apf);
			}
			var frameData = this.CreateFrameData(this.DetailVM.CurrentLayout, this.CopyCount);
			this.model.FrameDataList.Add(frameData);
			this.RegistedFrameView.SelectItem(frameData);
			UpdatePhotoState();

			await AutoAttachImagesAsync();
			this.NextCommand.RaiseCanExecuteChanged();
		}

		private BaseLibrary.Common.RelayCommand removeCommand;
		public BaseLibrary.Common.RelayCommand RemoveCommand
		{
			get
			{
				return removeCommand
					?? (removeCommand = new BaseLibrary.Common.RelayCommand(Remove));
			}
		}
		void Remove()
		{
			// The dialog defaults to No. The selection is copied with ToList before removal,
			// because removing frames from the shared list can change SelectedItems during the
			// loop.
			var frames = this.RegistedFrameView.SelectedItems;
			if (frames.Count == 0)
				return;
			var result = System.Windows.MessageBox.Show(
				Properties.Resources.Str_Msg_RemoveRegistedFrame,
				Properties.Resources.Str_Msg_Confirm,
				System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question,
				 System.Windows.MessageBoxResult.No);
			if (result == System.Windows.MessageBoxResult.Yes)
			{
				foreach (var frame in frames.ToList())
				{
					this.model.FrameDataList.Remove(frame);

				}
				UpdatePhotoState();
				this.NextCommand.RaiseCanExecuteChanged();
			}
		}
		#endregion
		#region イメージの自動配置
		/// <summary>
		/// 現在画像が挿入されていない枠にイメージを配置する。
		/// </summary>
		void AutoAttachImages()
		{
			// Nothing happens when auto-attach is off, no photo is selected, or no layout is
			// chosen. Up to ImageFrameCount unregistered photos are taken, starting at the first
			// selected photo. Example: photos P0 to P5, P2 selected, P3 registered and two slots
			// give P2 and P4. The selection stays on P2 until registration marks P2 and P4, after
			// which the next run starts at P5.
			var selectedPhoto = this.PhotoListView.SelectedItems;
			if (this.IsAutoAttachImage == false || selectedPhoto.Count == 0)
				return;
			Log.OutputLog(LogLevel.Debug);
			if (this.SelectedLayout == null)
				return;
			var spaceCount = this.DetailVM.ImageFrameCount;
			var currentSelection = selectedPhoto.First();
			int currentPhotoIndex = this.PhotoList.IndexOf(currentSelection);
			var attachList = this.PhotoList.Skip(currentPhotoIndex).Where(o => o.IsRegisted == false).Take(spaceCount).Select(o => o.Path);
			this.DetailVM.LayoutVM.AttachImages(attachList);
			//配置結果に合わせて写真リストの選択肢も変更する
			this.DetailVM.LayoutVM.SelectedItem = this.DetailVM.LayoutVM.ImageList.FirstOrDefault();
			var nextPhoto = this.PhotoList.Skip(currentPhotoIndex).Where(o => o.IsRegisted == false).FirstOrDefault();
			// When every photo from the current index on is registered, the last photo is
			// selected.
			if(nextPhoto==null)
			{
				nextPhoto = this.PhotoList.LastOrDefault();
			}
			this.PhotoListView.SelectItem(nextPhoto);
		}

   
		/// <summary>
		/// Returns at once while a run is in progress. The first delay yields before attaching, and
		/// the flag and cursor are reset in finally even if attaching throws.
		/// </summary>
		private async System.Threading.Tasks.Task AutoAttachImagesAsync()
		{
			if(this.IsAttaching)
			{
				return;
			}
			this.IsAttaching = true;
			try
			{
				System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
				await System.Threading.Tasks.Task.Delay(10);
				AutoAttachImages();
			}
			finally
			{
				this.IsAttaching = false;
				System.Windows.Input.Mouse.OverrideCursor = null;
			}
			await System.Threading.Tasks.Task.Delay(10);//DPIに合わせてサイズが更新されるのを待つ
		}

		/// <summary>
		/// Does nothing for an empty list or when no layout is chosen. The images go into the
		/// editor starting at its current selection, the photo selection moves to the first
		/// unregistered photo from the current one, and then all text items are revalidated.
		/// </summary>
		void AttachImages(IEnumerable<RegistablePhoto> attachList)
		{
			if (attachList.Count() == 0)
				return;
			if (this.SelectedLayout == null)
				return;
			var spaceCount = this.DetailVM.ImageFrameCount;
			var currentSelection = this.PhotoListView.SelectedItems.First();
			int currentPhotoIndex = this.PhotoList.IndexOf(currentSelection);
			var selectedPhotos = attachList.Select(o => o.Path);
			this.DetailVM.LayoutVM.AttachImagesFromCurrentSelection(selectedPhotos);

			//配置結果に合わせて写真リストの選択肢も変更する
			var nextPhoto = this.PhotoList.Skip(currentPhotoIndex).Where(o => o.IsRegisted == false).FirstOrDefault();
			if (nextPhoto == null)
			{
				nextPhoto = this.PhotoList.LastOrDefault();
			}
			this.PhotoListView.SelectItem(nextPhoto);
			this.DetailVM.ValidateAllTextItems();
		}
		#endregion
		/// <summary>
		/// Snapshots the current layout as registered frame data with a 480 thumbnail, which is
		/// frozen when possible so WPF can share it across threads.
		/// </summary>
		FrameData CreateFrameData(Layout layout,int copies)
		{
			var data = new FrameData();
			var thumb = layout.RenderThumbnail(480);
			if (thumb.CanFreeze)
				thumb.Freeze();
			data.Thumbnail = thumb;
			data.Copies = copies;
			data.FramePath = layout.LayoutFile;
			data.FrameWidth = layout.ViewModel.LayoutWidth;
			data.FrameHeight = layout.ViewModel.LayoutHeight;
			data.FrameComment = layout.ViewModel.FrameComment;
			data.FrameDateTime = layout.ViewModel.FrameDateTime;
			data.PhotoList = new ObservableCollection<EditPhotoInfo>();
			foreach(EditableLayoutItemViewModel image in layout.ViewModel.ImageList)
			{
				// Empty slots are stored as null so each entry keeps the same position as its slot
				// in the layout's ImageList; UpdatePhotoState skips these nulls.
				if (image.IsEmpty)
				{
					data.PhotoList.Add(null);
				}
				else
				{
					//カスタマイズ編集用パラメータ
					var param = new ImageEditParam()
					{
						FrameSize = new System.Windows.Size(image.FrameWidth, image.FrameHeight),
						Rotate = image.ImgSource.Rotate,
						Param = new CorrectionParam(),
						RedeyePointList = new ObservableCollection<System.Windows.Point>( image.ImgSource.RedEyeList),
						Transform = image.ImgSource.Transform.Clone() as TransformData,
					};
					// Correction values are copied without red-eye data, because the red-eye
					// points are stored separately in RedeyePointList above.
					param.Param.CopyWithoutRedEye(image.ImgSource.Parameter);
					data.PhotoList.Add(new EditPhotoInfo()
					{
						PhotoPath = image.ImgSource.Path.LocalPath,
						Param = param,
					});
				}
			}
			// One TextSetting is built from the model of each text item in the layout.
			data.TextList = new ObservableCollection<TextSetting>();
			foreach(var text in layout.ViewModel.TextList)
			{
				data.TextList.Add(new TextSetting(text.Model));
			}
			return data;
		}
	}
}
