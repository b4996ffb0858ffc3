/*
 * Shows the files queued for conversion, bound to the shared FileListFormVM, and handles three
 * kinds of interaction with them. When the list starts a reorder drag, the item is taken out of
 * FilesController, and it is put back after the drop target when the drag finishes. Files dragged
 * in from outside get a preview adorner. The accepted paths wait in _droppedFiles, the rejected
 * ones go to an alert, and the waiting files are added only when that alert closes. Hovering a
 * frame image opens the storyboard popup TapePopup beside its item, and a subtitle toggle opens a
 * SubtitleForm popup below its button.
 */
namespace Sytemex.Converter.UI
{
    #region

    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;

    using Sytemex.Converter.UI.Controls;
    using Sytemex.Converter.UI.Model;
    using Sytemex.Converter.UI.Utils;
    using Sytemex.Converter.UI.ViewModel;

    #endregion

    /// <summary>
    /// Логика взаимодействия с классом FileListForm.xaml
    /// </summary>
    public partial class FileListForm : UserControl
    {
        #region Fields

        /// <summary>
        /// Singleton view model, so every FileListForm shares the same DataContext.
        /// </summary>
        private FileListFormVM _viewModel;

        /// <summary>
        /// Preview adorner created in ListFiles_DragEnter for a drag from outside. ListFiles_Drop
        /// ends the forced drag only when this is set.
        /// </summary>
        private FilePreviewAdorner _adorner;
        /// <summary>
        /// Item taken out of the file collection when a reorder drag starts and reinserted when it
        /// finishes.
        /// </summary>
        private FileForConvert _draggedItem;
        /// <summary>
        /// True between StartedDragging and FinishedDragging. It blocks the storyboard popup while
        /// an item is being reordered.
        /// </summary>
        private bool _isDraggingStarted;
        /// <summary>
        /// Button and file of the latest subtitle popup. They are read again when that popup closes
        /// and by the parameterless ShowSubtitlePopup to reopen it.
        /// </summary>
        private ToggleButton _lastBtn;
        private FileForConvert _lastFileForConvert;
        private Popup _popupForm;
        /// <summary>
        /// Set while the storyboard popup is being placed and opened, so another MouseEnter or
        /// MouseMove does not start a second open halfway through.
        /// </summary>
        private bool _popupIsLoading;
        private Image _popupImage;
        /// <summary>
        /// Paths accepted at the last drop, held until the alert closes. Instance_OnAlertClosed
        /// adds them and then empties the array.
        /// </summary>
        private String[] _droppedFiles;

        #endregion

        #region Constructors and Destructors

        public FileListForm()
        {
            this.InitializeComponent();
            this._viewModel = FileListFormVM.Instance;

            this._popupForm = TapePopup;

            this.DataContext = this._viewModel;

            this.lstFiles.StartedDragging += this.ListFiles_StartedDragging;
            this.lstFiles.FinishedDragging += this.ListFiles_FinishedDragging;
            // Any alert closed through AppVM triggers Instance_OnAlertClosed, which is where files
            // from a drop are actually added.
            AppVM.Instance.OnAlertClosed += this.Instance_OnAlertClosed;
        }

        #endregion

        #region Methods

        private void ListFiles_FinishedDragging(object sender, FinishedDraggingEventArgs e)
        {
            // The dragged item goes back after the item it was dropped behind. A target that is
            // not a FileForConvert is passed on as null.
            var afterItem = e.AfterItem as FileForConvert;
            FilesController.Instance.InsertFile(this._draggedItem, afterItem);

            // Clearing both fields re-enables the storyboard popup and leaves no stale item for
            // the next drag.
            this._draggedItem = null;
            this._isDraggingStarted = false;
        }

        private void ListFiles_StartedDragging(object sender, StartedDraggingEventArgs e)
        {
            // Dragging anything other than a FileForConvert changes no state and removes nothing.
            if (e.DraggingItem as FileForConvert == null) return;
            
            this._isDraggingStarted = true;
            this._draggedItem = e.DraggingItem as FileForConvert;

            // Because the item is removed when the drag starts, the collection holds it only once
            // after FinishedDragging inserts it at its new place.
            FilesController.Instance.RemoveFile(this._draggedItem);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // The shared height is cut to whole pixels; for example, 412.7 becomes 412.
            FilesController.HeightFileListWorkArea = (int)sizeInfo.NewSize.Height;
        }

        private void btnSubtitle_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton btn = sender as ToggleButton;
            if (btn == null)
            {
                return;
            }

            // The CommandParameter must carry the ListBoxItem whose DataContext is the file.
            // Anything else ends the click without effect.
            if (btn.CommandParameter == null || !(btn.CommandParameter is ListBoxItem))
            {
                return;
            }

            ListBoxItem listBoxItem = btn.CommandParameter as ListBoxItem;
            object selectedItem = listBoxItem.DataContext;

            if (selectedItem == null || !(selectedItem is FileForConvert))
            {
                return;
            }

            FileForConvert fileForConvert = selectedItem as FileForConvert;

            // The toggle state comes from the model, not from the click, so the button shows
            // whether the file has subtitle content however the click toggled it.
            btn.IsChecked = fileForConvert.IsContentSubtitle;
            
            this.ShowSubtitlePopup(btn, fileForConvert);
        }

        private void ShowSubtitlePopup(ToggleButton btn, FileForConvert fileForConvert)
        {
            this._lastBtn = btn;
            this._lastFileForConvert = fileForConvert;
            
            // A new popup is built on every call. StaysOpen false closes it on a click outside. It
            // opens under the button, 4 px lower and 336 px left of the button's left edge.
            Popup popupForm = new Popup();


            SubtitleForm subtitleForm = new SubtitleForm(fileForConvert, this);
            popupForm.Child = subtitleForm;
            
            popupForm.StaysOpen = false;
            popupForm.AllowsTransparency = true;
            popupForm.PlacementTarget = btn;
            popupForm.Placement = PlacementMode.Bottom;
            popupForm.VerticalOffset = 4;
            popupForm.HorizontalOffset = -336;
            popupForm.Closed += this.PopupForm_Closed;

            popupForm.IsOpen = true;

        }

        private void PopupForm_Closed(object sender, EventArgs e)
        {
            // Reads the subtitle flag again after the popup closes, so changes made in
            // SubtitleForm show on the toggle. It uses the pair remembered last, which a later
            // ShowSubtitlePopup call replaces.
            this._lastBtn.IsChecked = this._lastFileForConvert.IsContentSubtitle;
        }

        private void VideoFileImage_MouseEnter(object sender, MouseEventArgs e)
        {
            if(!AppVM.Instance.MainFormIsVisible) return; // Если главная форма скрыта (идет конвертация или окно закрывается)

            if (this.IsDragging()) 
                return;   // идет процесс DragAndDrop 
            if (Config.IsAudio) return; // Превью для аудио-данных не выполняется

            Image image = sender as Image;
            if (image == null)
            {
                return;
            }

            if (image.DataContext == null || !(image.DataContext is FileForConvert))
            {
                return;
            }

            FileForConvert fileForConvert = image.DataContext as FileForConvert;
            this._popupImage = image;
            Logger.WriteInfo(string.Format("Mouse enter. {0}", fileForConvert.FileInfo.FullName));
            // Show tooltip
            this.ShowImageVideoFilePopup(image, fileForConvert);
        }

        /// <summary>
        /// Показать информацию о раскадровке картинки
        /// </summary>
        /// <param name="videoFrameImage">
        /// The video frame image.
        /// </param>
        /// <param name="fileForConvert">
        /// The file for convert.
        /// </param>
        private void ShowImageVideoFilePopup(Image videoFrameImage, FileForConvert fileForConvert)
        {
            try
            {
                // While an open is in progress, further calls return at once.
                if (this._popupIsLoading) return;

                // The popup is opened only when it is closed, or open but not visible. Setting
                // IsOpen to false first makes the invisible case a fresh open.
                if (!this._popupForm.IsOpen || this._popupForm.Visibility != Visibility.Visible )
                {
                    this._popupForm.IsOpen = false;
                    
                    this._popupIsLoading = true;

                    Logger.WriteInfo("ShowImageVideoFilePopup()", "Открывается popup окно раскадровки");

                    // Координаты видимой картинки
                    Border wrapBorder = videoFrameImage.Parent as Border;
                    Point imageLocation = videoFrameImage.PointToScreen(new Point(0, 0));

                    Point borderLocation = new Point(0, 0);
                    bool isWrapBorder = false;
                    if (wrapBorder != null)
                    {
                        isWrapBorder = true;
                        borderLocation = wrapBorder.PointToScreen(new Point(0, 0));
                    }

                    Logger.WriteInfo("ShowImageVideoFilePopup()", "Размещение картинки на экране: " + imageLocation);
                    if (isWrapBorder) Logger.WriteInfo("ShowImageVideoFilePopup()", "Размещение border-а картинки на экране: " + borderLocation);

                    Logger.WriteInfo("ShowImageVideoFilePopup()", "Растояние формы от левого края: " + AppVM.Instance.GetLeft());


                    // Координаты ListBoxItem
                    UIElement listBoxItem = this.lstFiles.ItemContainerGenerator.ContainerFromItem(fileForConvert) as UIElement;
                    // The item container's screen position sets the horizontal offset below. The
                    // image and border positions above are only logged.
                    Point itemLocation = listBoxItem.PointToScreen(new Point(0, 0));

                    Logger.WriteInfo("ShowImageVideoFilePopup()", "Положение элемента для постановки: {0} x {1}",itemLocation.X, itemLocation.Y ); 
                    
                    // With Relative placement the offsets count from the list item's top-left
                    // corner, so -25 lifts the popup 25 px above it.
                    this._popupForm.Placement = PlacementMode.Relative;
                    this._popupForm.PlacementTarget = listBoxItem;

                    this._popupForm.VerticalOffset = -25;
                    this._popupForm.FlowDirection = AppVM.Instance.FlowDirection;
                    // In left-to-right layout the offset is the window's left edge minus the
                    // item's screen X, which lines the popup's left edge up with the window. For
                    // example, a window at 100 and an item at 340 give -240. In right-to-left
                    // layout the previous HorizontalOffset is kept.
                    if (this._popupForm.FlowDirection == FlowDirection.LeftToRight)
                        this._popupForm.HorizontalOffset = this.CalculatePopupHorizontalOffset(AppVM.Instance.GetLeft(), itemLocation.X);

                    // Each opening gets a new ImageTypeVideoFormVM for the hovered file.
                    this._popupForm.DataContext = new ImageTypeVideoFormVM(fileForConvert);

                    this._popupForm.IsOpen = true;

                    Logger.WriteInfo("ShowImageVideoFilePopup()", "Окно раскадровки запущено");

                    this._popupIsLoading = false;

                    // Leaving the popup's border closes it. The handler is added after each open
                    // and removed by TapePopupForm_Closed and ClosePopup.
                    this.TapePopupBorder.MouseLeave += this.TapeImagesVideoForm_MouseLeave;
                }
            }
            catch (Exception err)
            {
                // Errors while placing or opening the popup are logged and swallowed.
                Logger.WriteError("ShowImageVideoFilePopup()", "Ошибка при формировании и запуске popUp", err);
            }
        }

        private double CalculatePopupHorizontalOffset(double windowLocationX, double listBoxItemLocationX)
        {
            // Plain difference of two screen X coordinates; ShowImageVideoFilePopup shows a worked
            // example.
            return windowLocationX - listBoxItemLocationX;
        }

        private bool IsDragging()
        {
            return this._isDraggingStarted;
        }

        private void TapePopupForm_Closed(object sender, EventArgs e)
        {
            // Removes the subscription made in ShowImageVideoFilePopup each time the popup closes.
            this.TapePopupBorder.MouseLeave -= this.TapeImagesVideoForm_MouseLeave;
        }

        private void TapePopupForm_Opened(object sender, EventArgs e)
        {
            Popup popup = sender as Popup;
            if (popup == null)
                return;

            try
            {
                bool isClose = false;
                Logger.WriteInfo("ShowImageVideoFilePopup.Opened()");

                Logger.WriteInfo("ShowImageVideoFilePopup.Opened() " + popup.HorizontalOffset + "x" + popup.VerticalOffset);
                Point location = this.TapePopupBorder.PointToScreen(new Point(0, 0));
                Logger.WriteInfo("ShowImageVideoFilePopup.Opened() " + location);

                // A popup that finishes opening while the main form is hidden is closed straight
                // away.
                if (!AppVM.Instance.MainFormIsVisible)
                {
                    Logger.WriteInfo("ShowImageVideoFilePopup.Opened() MainForm invisible");
                    isClose = true;
                }

                if (isClose)
                {
                    this.ClosePopup(popup);
                }
            }
            catch (Exception err)
            {
                Logger.WriteError("_popupForm_Opened()", "Ошибка ", err);
            }
        }

        private void ClosePopup(Popup popup)
        {
            if (popup == null) return;

            this.TapePopupBorder.MouseLeave -= this.TapeImagesVideoForm_MouseLeave;
            // Only a visible popup is closed, but the MouseLeave handler is removed either way.
            if (popup != null && popup.Visibility == Visibility.Visible) popup.IsOpen = false;
        }

        private void TapeImagesVideoForm_MouseLeave(object sender, MouseEventArgs e)
        {
            this._popupForm.IsOpen = false;
        }

        internal void ShowSubtitlePopup()
        {
            this.ShowSubtitlePopup(this._lastBtn, this._lastFileForConvert);
        }

        private void ListFiles_Drop(object sender, DragEventArgs e)
        {
            var paths = Helpers.GetMultipleFilenameByDragEvent(e);
            this._droppedFiles = Helpers.BuildFileListFromDrop(paths);

            // Except keeps the dropped paths that BuildFileListFromDrop did not return, without
            // duplicates. For example, if a.mp4 and b.txt are dropped and only a.mp4 comes back,
            // b.txt is reported.
            var notAddedFiles = paths.Except(this._droppedFiles).ToArray();

            // Files are not added here; Instance_OnAlertClosed adds _droppedFiles once this alert
            // is closed.
            AppVM.Instance.ShowFileAlertForm(notAddedFiles);
         
            // The list's forced drag is ended only if ListFiles_DragEnter created an adorner.
            if (this._adorner != null) this.lstFiles.Dropped();
            FilesController.IsDragFilesEnabled = false;
        }

        /// <summary>
        /// Возвращает выбранный элемент в ListBox.
        /// </summary>
        private static object GetDataFromListBox(ListBox source, Point point)
        {
            // Hit-tests the point and walks up the visual tree until an element is an item
            // container, then returns that container's item.
            UIElement element = source.InputHitTest(point) as UIElement;
            if (element != null)
            {
                object data = DependencyProperty.UnsetValue;
                while (data == DependencyProperty.UnsetValue)
                {
                    if (element != null)
                    {
                        data = source.ItemContainerGenerator.ItemFromContainer(element);
                        if (data == DependencyProperty.UnsetValue)
                        {
                            element = VisualTreeHelper.GetParent(element) as UIElement;
                        }

                        // Reaching the list box itself means the point lies outside every item, so
                        // null is returned. Running out of parents also returns null.
                        if (element == source)
                        {
                            return null;
                        }
                    }
                    else return null;
                }

                if (data != DependencyProperty.UnsetValue)
                {
                    return data;
                }
            }

            return null;
        }

        private void ListFiles_DragEnter(object sender, DragEventArgs e)
        {
            // A single path is taken for the preview adorner; the full set of paths is read again
            // on drop.
            var singleFilePath = Helpers.GetSingleFilenameByDragEvent(e);

            this._adorner = new FilePreviewAdorner(this.lstFiles, singleFilePath);

            // Puts the list into forced dragging with the adorner as the dragged element.
            // ListFiles_DragLeave and ListFiles_Drop reset this.
            this.lstFiles.ForceDragging = true;
            this.lstFiles.ForceDrag = this._adorner;

            this.lstFiles.AdornerLayer.Add(this._adorner);

            // The shared flag stays true from DragEnter until DragLeave or Drop.
            FilesController.IsDragFilesEnabled = true;
        }

        private void ListFiles_DragLeave(object sender, DragEventArgs e)
        {
            // Reverses what ListFiles_DragEnter set on the list and on FilesController.
            this.lstFiles.Dropped();
            this.lstFiles.ForceDragging = false;
            this.lstFiles.ForceDrag = null;

            FilesController.IsDragFilesEnabled = false;
        }

        private void Instance_OnAlertClosed(object sender, EventArgs e)
        {
            // Runs for every alert closed through AppVM. Because the array is emptied afterwards,
            // a drop's files are added at most once.
            if (this._droppedFiles != null && this._droppedFiles.Length > 0)
                FilesController.AddFiles(false, this._droppedFiles);
            this._droppedFiles = new string[0];
        }

        /// <summary>
        /// Переоткрытие формы раскадровки, если она открыта, но не видна
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void VideoFileImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (this._popupForm == null) return;

            if (this._popupForm.IsOpen)
            {
                // Turning IsOpen off and on again shows a popup that is open but hidden. This is
                // skipped while an open is in progress.
                if (this._popupForm.Visibility != Visibility.Visible && !this._popupIsLoading)
                {
                    this._popupForm.IsOpen = false;
                    this._popupForm.IsOpen = true;
                }
            }
            Logger.WriteInfo("Mouse move.");
        }

        private void Border_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel over an item's border, like PreviewMouseWheel on the grid, is passed to
            // the scroll viewer's MouseWheel method.
            this.scrollViewerFiles.MouseWheel(e.Delta);
        }

        private void TextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Enter moves focus from the text box back to the list, and Handled stops the key from
            // going further.
            if (e.Key == Key.Return)
            {
                this.lstFiles.Focus();
                e.Handled = true;
            }
        }

        #endregion
    }
}
