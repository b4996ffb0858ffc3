/*
 * Holds one queued media file as a bindable view model: the source and result file info, display
 * name, formats, duration, preview frames, progress and error state. Most setters return early on
 * an unchanged value. Otherwise they raise change notifications for themselves and for the
 * computed Visibility and brush properties that read them, so the view updates derived state with
 * no logic of its own. Outside code drives the flags IsConvertProcessStarted, IsConverting and
 * IsConverted. Setting IsConverted resets progress and IsConverting, and SetError also clears
 * IsConverting. Deleting, playing and opening folders go through the shared FilesController and
 * AppVM instances or the Windows shell.
 */
using System;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sytemex.Converter.UI.Utils;
using Sytemex.Converter.UI.ViewModel;
using System.Windows;


namespace Sytemex.Converter.UI.Model {
  /// <summary>
  /// Класс реализует следующие функции
  /// Хранит необходимую информацию о видеофайле (имя, формат, продолжительность видео, подпись, линия из фото)
  /// Индикацию процесса конвертации
  /// </summary>
  public class FileForConvert : ViewModelBase {
    private double _percentConverted = 0.0;
    /// <summary>
    /// Cached text form of _percentConverted, rebuilt only by the PercentConverted setter; it
    /// starts as "0%" to match the initial value.
    /// </summary>
    private string _strPercentConverted = "0%";
    private double _imageOpacity = 1.0;
    public TimeSpan DurationVideo { get; set; }
    bool _isConverted;
    bool _isConverting;
    bool _isConvertProcessStarted;
    long _duration;
    /// <summary>
    /// The brushes are static, so every list item shares the same two instances; ColorBack picks
    /// one by IsConverted.
    /// </summary>
    static SolidColorBrush _backgrdNormal = new SolidColorBrush(Colors.Transparent);
    static SolidColorBrush _backgrdConverted = new SolidColorBrush(Color.FromArgb(255, 174, 179, 30));
    Visibility _splitVisibility = Visibility.Hidden;
    /// <summary>
    /// true если есть подпись
    /// </summary>
    public bool IsContentSubtitle { get; set; }

    FileInfo _subtitleFile;
    /// <summary>
    /// Subtitle file chosen for this file, null while none is; IsContentSubtitle follows it.
    /// </summary>
    public FileInfo SubtitleFile {
      get {
        return _subtitleFile;
      }
      set {
        _subtitleFile = value;
        IsContentSubtitle = value != null;
      }
    }

    /// <summary>
    /// Размер файла
    /// </summary>
    long? _length;
    
    /// <summary>
    /// Картинка видео файла (превью)
    /// </summary>
    BitmapImage _pictureVideo; 

    /// <summary>
    /// Имя видео
    /// </summary>
    string _nameVideo;

    /// <summary>
    /// Формат видео
    /// </summary>
    string _formatVideo;

    /// <summary>
    /// Формат аудио
    /// </summary>
    string _formatAudio;

    /// <summary>
    /// Кадры из видео
    /// </summary>
    ObservableCollection<BitmapImage> _tapeImages;

    /// <summary>
    /// Written by the Duration setter through Helpers.DurationToStr, so it stays null until
    /// Duration is first set to a non-zero value, because 0 equals the field default and returns
    /// early.
    /// </summary>
    string _durationText;

    // Флаг выдимости кнопки "Очистить список файлов"
    bool _isContentClearButton;

    /// <summary>
    /// Информация о файле
    /// </summary>
    public FileInfo FileInfo { get; set; }

    /// <summary>
    /// Инормация о файле после конвертации
    /// </summary>
    public FileInfo FileInfoResultConvert { get; set; }

    // Визуализация процесса конвертации
    Visibility _progressRateVisibility = Visibility.Hidden;

    // Ширина видео оригинала
    public int VideoOriginalWidth { get; set; }

    // Высота видео оригинала
    public int VideoOriginalHeight { get; set; }

    /// <summary>
    /// Возвращает видимость иконки с камерой
    /// </summary>
    public Visibility IsVideoIconVisible {
      get {
        // Depends only on the global Config.IsAudio, not on anything in this file.
        return Config.IsAudio ? Visibility.Collapsed : Visibility.Visible;
      }
    }


    /// <summary>
    /// Формат видео
    /// </summary>
    public string FormatVideo {
      get {
        return _formatVideo;
      }
      // Null and values of up to four characters are kept as they are; longer ones keep their
      // first four, e.g. ".webm" becomes ".web" while ".mp4" stays whole.
      set {
        // Ограничиваем длину строки - не более 4 символов
        if (value == null || value.Length < 5)
          _formatVideo = value;
        else
          _formatVideo = value.Substring(0, 4);
      }
    }

    /// <summary>
    /// Формат аудио
    /// </summary>
    public string FormatAudio {
      get {
        return _formatAudio;
      }
      // Same four-character cut as FormatVideo; the constructor taking a FileInfo passes "T" here.
      set {
        // Ограничиваем длину строки - не более 4 символов
        if (value == null || value.Length < 5)
          _formatAudio = value;
        else
          _formatAudio = value.Substring(0, 4);
      }
    }

    /// <summary>
    /// Кадры из видео
    /// </summary>
    public ObservableCollection<BitmapImage> TapeImages {
      get {
        return _tapeImages;
      }
    }

    /// <summary>
    ///  Для значения Name используется TextBlock. Если Name.Lenght>20, футер файла для отображения кнопок плохо подходит.
    ///  Добавляем кнопкам справа стиль, который будет работать, если Name.Lenght>20:  TextTrimming="CharacterEllipsis"
    /// </summary>
    public bool IsTextLong {
      // Returns false for a null name, otherwise true from 21 characters up; NameVideo notifies
      // this property whenever the name changes.
      get {
        if (NameVideo == null)
          return false;
        else 
          return NameVideo.Length > 20;
      }
    }

    /// <summary>
    /// Имя видео. Если отсутствует, то берем из файла
    /// </summary>
    public string NameVideo {
      get {
        return _nameVideo;
      }
      set {
        if (_nameVideo == value)
          return;

        // имя файла может быть пустым, если он только создается
        if (!String.IsNullOrEmpty(value))
          _nameVideo = value;
        else {
          // берем без расширения
          if (FileInfo != null) {
            // Only the last extension is stripped: "clip.final.mp4" gives "clip.final", and a name
            // with no dot is used whole. While FileInfo is still null the old name stays, but both
            // notifications below are still raised.
            int dotIndex = FileInfo.Name.LastIndexOf('.');
            _nameVideo = dotIndex < 0 ? FileInfo.Name : FileInfo.Name.Substring(0, dotIndex);
          }
        }
        
        // IsTextLong is computed from NameVideo, so it has to be announced along with it.
        base.OnPropertyChanged("IsTextLong");
        base.OnPropertyChanged("NameVideo");
      }
    }

    /// <summary>
    /// Сконвертирован
    /// </summary>
    public bool IsConverted {
      get {
        return _isConverted;
      }
      set {
        if (_isConverted == value)
          return;
        _isConverted = value;
        // Only the change to true resets state: progress goes to 0, which also restores
        // ImageOpacity to 1, IsConverting is cleared and the progress bar is hidden.
        if (_isConverted) {
          // Обнуляем счетчик процесса конвертации
          PercentConverted = 0;
          // Конвертация процесса больше не идет
          IsConverting = false;
          // Скрываем визуализацию процесса конвертации
          ProgressRateVisibility = Visibility.Hidden;
        }

        // Each of these computed properties reads IsConverted, so each must be announced again or
        // the view keeps the old value.
        base.OnPropertyChanged("IsConverted");
        base.OnPropertyChanged("SubtitleAndDeleteButtonVisibility");
        base.OnPropertyChanged("WaitConversionVisibility");
        base.OnPropertyChanged("PlayButtonVisibility");
        base.OnPropertyChanged("ColorBack");
      }
    }

    /// <summary>
    /// Процесс конвертации
    /// </summary>
    public bool IsConverting {
      get {
        return _isConverting;
      }
      set {
        if (_isConverting == value)
          return;
        _isConverting = value;
        // ProgressRateVisibility follows this flag directly: Visible while converting, Hidden
        // otherwise, including after SetError.
        if (_isConverting)
          ProgressRateVisibility = Visibility.Visible;
        else
          ProgressRateVisibility = Visibility.Hidden;

        base.OnPropertyChanged("IsConverting");
        base.OnPropertyChanged("WaitConversionVisibility");
        base.OnPropertyChanged("SubtitleAndDeleteButtonVisibility");
      }
    }

    /// <summary>
    /// Конвертация началась
    /// </summary>
    public bool IsConvertProcessStarted {
      get {
        return _isConvertProcessStarted;
      }
      set {
        if (_isConvertProcessStarted == value)
          return;
        _isConvertProcessStarted = value;
        // Announces the computed visibilities and IsEnabledChangeVideoName that read this flag;
        // renaming is locked once a run has started.
        base.OnPropertyChanged("IsConvertProcessStarted");
        base.OnPropertyChanged("SubtitleAndDeleteButtonVisibility");
        base.OnPropertyChanged("WaitConversionVisibility");
        base.OnPropertyChanged("IsEnabledChangeVideoName");
      }
    }

    /// <summary>
    /// Продолжительность видеозаписи
    /// </summary>
    public long Duration {
      get {
        return _duration;
      }
      set {
        if (_duration == value)
          return;
        _duration = value;
        base.OnPropertyChanged("Duration");
        DurationText = Helpers.DurationToStr(_duration);
      }
    }

    /// <summary>
    /// Продолжительность видеозаписи в формате Часы:минуты:секунды
    /// </summary>
    public string DurationText {
      get {
        return _durationText;
      }
      set {
        if (value == _durationText)
          return;
        _durationText = value;
        base.OnPropertyChanged("DurationText");
      }
    }

    /// <summary>
    /// Длина видеофайла
    /// </summary>
    public long Length {
      get {
        // The size is read on first access and then cached for good. If the file does not exist
        // yet, nothing is cached and 0 is returned, so a later read tries again.
        if (!_length.HasValue && FileInfo != null) {
          if (FileInfo.Exists)
            _length = FileInfo.Length;
        }
        return (!_length.HasValue ? 0 : _length.Value);
      }
    }

    /// <summary>
    /// Процент конвертации
    /// </summary>
    public double PercentConverted {
      get {
        return _percentConverted;
      }
      set {
        if (_percentConverted == value)
          return;
        _percentConverted = value;
        // The integer cast truncates rather than rounds: 42.9 shows as "42%" and 99.99 as "99%".
        _strPercentConverted = ((int)_percentConverted).ToString() + "%";
        base.OnPropertyChanged("PercentConverted");
        base.OnPropertyChanged("PercentConvertedString");
        RefreshOpacity();
      }
    }

    /// <summary>
    /// Процент конвертации со знаком %
    /// </summary>
    public string PercentConvertedString {
      get {
        return _strPercentConverted;
      }
    }

    /// <summary>
    /// Прозрачность изображения миниатюры видео
    /// </summary>
    public double ImageOpacity {
      get {
        return _imageOpacity;
      }
      set {
        if (_imageOpacity == value)
          return;
        _imageOpacity = value;
        base.OnPropertyChanged("ImageOpacity");
      }
    }

    /// <summary>
    /// Opacity is 0.7 for any progress above zero and 1 at zero, so a finished file, whose progress
    /// IsConverted resets, shows at full opacity again.
    /// </summary>
    private void RefreshOpacity() {
      if (PercentConverted > 0)
        ImageOpacity = 0.7;
      else
        ImageOpacity = 1;
    }

    /// <summary>
    /// Картинка видео файла (превью)
    /// </summary>
    public BitmapImage PictureVideo {
      get {
        return _pictureVideo;
      }
      set {
        // вместо this.PictureVideo.Source = picture; для обновления изображения
        _pictureVideo = value;
        base.OnPropertyChanged("PictureVideo");
      }
    }

    /// <summary>
    /// Очистить список файлов
    /// </summary>
    public bool IsContentClearButton {
      get {
        return _isContentClearButton;
      }
      // ClearFileListButtonVisibility is derived from this flag, so both names are notified.
      set {
        if (_isContentClearButton == value)
          return;
        _isContentClearButton = value;
        base.OnPropertyChanged("IsContentClearButton");
        base.OnPropertyChanged("ClearFileListButtonVisibility");
      }
    }

    /// <summary>
    /// Видимость кнопки "Очистить список файлов"
    /// </summary>
    public Visibility ClearFileListButtonVisibility {
      get {
        // Collapsed rather than Hidden, so the button takes no layout space while it is off.
        return (_isContentClearButton ? Visibility.Visible : Visibility.Collapsed);
      }
    }    

    /// <summary>
    /// Subtitle+Удалить
    /// </summary>
    public Visibility SubtitleAndDeleteButtonVisibility {
      // The subtitle and delete buttons stay hidden for the whole run once it has started,
      // whatever this file's own progress.
      get { return (this.IsConvertProcessStarted ? Visibility.Hidden : Visibility.Visible); }
    }

    /// <summary>
    /// Pазделить файлы
    /// </summary>
    public Visibility SplitVisibility {
      get {
        return _splitVisibility;
      }
      // There is no equality check, so every assignment raises a notification.
      set {
        _splitVisibility = value;
        base.OnPropertyChanged("SplitVisibility");
      }
    }

    /// <summary>
    /// Ожидание конвертации
    /// </summary>
    public Visibility WaitConversionVisibility {
      get {
        // Visible only for a file in a started run that is neither converting nor converted, i.e.
        // still waiting. SetError clears IsConverting without setting IsConverted, so an item with
        // an error also matches.
        return ((this.IsConvertProcessStarted && !this.IsConverted && !this.IsConverting ? Visibility.Visible : Visibility.Hidden));
      }
    }

    /// <summary>
    /// Визуализация просмотра видео файла
    /// </summary>
    public Visibility PlayButtonVisibility {
      get {
        return (this.IsConverted ? Visibility.Visible : Visibility.Hidden);
      }
    }


    /// <summary>
    /// Визуализация процесса конвертации
    /// </summary>
    public Visibility ProgressRateVisibility {
      get {
        return _progressRateVisibility;
      }
      set {
        if (_progressRateVisibility == value)
          return;
        _progressRateVisibility = value;
        base.OnPropertyChanged("ProgressRateVisibility");
      }
    }

    bool _isEmpty;
    /// <summary>
    /// True only for a placeholder built by the parameterless constructor. The setter is private,
    /// so only constructors change it, and empty items never compare equal to another instance.
    /// </summary>
    public bool IsEmpty {
      get {
        return _isEmpty;
      }
      private set {
        if (value == _isEmpty)
          return;
        _isEmpty = value;
        base.OnPropertyChanged("IsEmpty");
        base.OnPropertyChanged("IsNotEmpty");
      }
    }
    /// <summary>
    /// Inverse of IsEmpty, notified together with it for bindings that need the positive form.
    /// </summary>
    public bool IsNotEmpty {
      get {
        return !_isEmpty;
      }
    }

    /// <summary>
    /// Builds a placeholder with no file; IsEmpty is set through the property so its notifications
    /// fire.
    /// </summary>
    public FileForConvert() {
      this.IsEmpty = true;
      this.PercentConverted = 0;
    }


    /// <summary>
    /// Chains into the six-argument constructor with the full file name, zero duration, the
    /// extension cut to four characters and "T" as the audio format. FileInfo is assigned only
    /// afterwards, so during that chain the NameVideo fallback has no file to read.
    /// </summary>
    public FileForConvert(FileInfo pathToFile)
      : this(pathToFile.Name, new TimeSpan(0), pathToFile.Extension, "T", "/Resources/Images/fileImage1.png", false) {
      FileInfo = pathToFile;
      // Written straight to the field, so no notification is raised.
      _isEmpty = false;
    }

    /// <summary>
    /// Конструктор заглушка
    /// </summary>
    /// <param name="pictureVideo"></param>
    public FileForConvert(string nameVideo, TimeSpan durationVideo, string formatVideo,
        string formatAudio, String pictureVideo, bool isContentSubtitle) {
      // Each value goes through its property setter, so the name fallback and the four-character
      // cuts apply here as well.
      this.NameVideo = nameVideo;
      this.DurationVideo = durationVideo;
      this.FormatVideo = formatVideo;
      this.FormatAudio = formatAudio;
      this.IsContentSubtitle = isContentSubtitle;
    }

    /// <summary>
    /// Равенство файлов
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(Object obj) {
      if (obj == null)
        return false;

      if (Object.ReferenceEquals(this, obj))
        return true;

      // Anything that is not a FileForConvert is unequal; matching instances go to the typed
      // overload.
      return (obj is FileForConvert) && Equals((FileForConvert)obj);
    }

    public bool Equals(FileForConvert obj) {
      if (obj == null)
        return false;

      if (Object.ReferenceEquals(this, obj))
        return true;

      // Distinct instances are equal only when both are non-empty and both have a FileInfo with
      // the same FullName. The comparison is ordinal and case-sensitive, so "C:\A.mp4" and
      // "c:\a.mp4" differ.
      if (this.IsEmpty || obj.IsEmpty)
        return false;

      if (this.FileInfo != null && obj.FileInfo != null)
        return this.FileInfo.FullName.Equals(obj.FileInfo.FullName);
      
      return false;
    }

    /// <summary>
    /// переопределяем
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode() {
      return this.FileInfo == null ? 0 : this.FileInfo.FullName.GetHashCode();
    }

    public override string ToString() {
      return base.ToString();
    }

    /// <summary>
    /// Контент сконвертирован
    /// </summary>
    public SolidColorBrush ColorBack {
      // Returns one of the two shared static brushes; IsConverted announces ColorBack whenever it
      // changes.
      get {
        if (IsConverted)
          return _backgrdConverted;
        else
          return _backgrdNormal;
      }
    }

    /// <summary>
    /// Отобразить миниатюры из видео
    /// </summary>
    public bool IsLoadImagesByVideo {
      get;
      set;
    }

    bool _isErrorConverted = false;

    /// <summary>
    /// Была ошибка при конвертации
    /// </summary>
    public bool IsErrorConverted {
      get {
        return _isErrorConverted;
      }
    }

    private string _errorConvertedMessage;

    public string ErrorConvertedMessage {
      get {
        return _errorConvertedMessage;
      }
    }

    public Visibility ErrorVisibility {
      get {
        return (this.IsErrorConverted ? Visibility.Visible : Visibility.Hidden);
      }
    }

    /// <summary>
    /// Clearing IsConverting first also hides the progress bar. The error fields have no setters,
    /// so all three dependent names are notified by hand.
    /// </summary>
    internal void SetError(string exceptionMsg) {
      this.IsConverting = false;

      _isErrorConverted = true;
      _errorConvertedMessage = exceptionMsg;
      base.OnPropertyChanged("IsErrorConverted");
      base.OnPropertyChanged("ErrorConvertedMessage");
      base.OnPropertyChanged("ErrorVisibility");
    }

    /// <summary>
    /// Resets to no error with an empty message; the conversion flags are left as they are.
    /// </summary>
    internal void CleanError() {
      _isErrorConverted = false;
      _errorConvertedMessage = "";
      base.OnPropertyChanged("IsErrorConverted");
      base.OnPropertyChanged("ErrorConvertedMessage");
      base.OnPropertyChanged("ErrorVisibility");
    }

    /// <summary>
    /// The first frame becomes the preview, and an empty array leaves PictureVideo unchanged. The
    /// array must not be null, because Length is read directly.
    /// </summary>
    public void SetImages(BitmapImage[] images) {

      // Установка первой картинки
      if (images.Length >= 1)
        this.PictureVideo = images[0];


      // A new collection is built from the array, replacing any earlier frames rather than adding
      // to them, and announced so that a view already bound to TapeImages shows it.
      this._tapeImages = new System.Collections.ObjectModel.ObservableCollection<BitmapImage>(images);
      base.OnPropertyChanged("TapeImages");
    }

    internal void PlayVideo() {
      // Plays the original source file; PlayConvertedVideoFile plays the result instead.
      PlayVideo(this.FileInfo);
    }

    internal void OpenResultFolder() {
      // Returns when neither file is known. If FileInfo is null but a result exists, the result's
      // folder is used.
      if (this.FileInfo == null && this.FileInfoResultConvert == null)
        return;

      try {
        // если есть результирующий файл, то открываем папку в которой он лежит, иначе папку с оригиналом
        DirectoryInfo folder = (this.FileInfoResultConvert == null ? this.FileInfo.Directory : this.FileInfoResultConvert.Directory);
        // Nothing is launched when the folder is missing.
        if (folder.Exists) {
          // Disposing the Process object only releases its handle; the explorer window keeps
          // running.
          using (System.Diagnostics.Process process = new System.Diagnostics.Process()) {
            process.StartInfo.FileName = "explorer";
            process.StartInfo.WorkingDirectory = folder.FullName;
            // The path is quoted so that a folder with spaces reaches explorer as a single
            // argument.
            process.StartInfo.Arguments = "\"" + folder.FullName + "\"";
            process.Start();
          }

        }
      }
      // Если файла не окажется в папке, то будет исключение
      catch (Exception e) {
        // Every exception is logged and swallowed, so a failure here never reaches the caller.
        Logger.WriteError("OpenResultFolder()", "Ошибка при открытии каталога в проводнике", e);
      }
    }

    public bool IsEnabledChangeVideoName {
      get {
        // Renaming is blocked while a run has started or while the static
        // FilesController.IsDragFilesEnabled is set, and that static flag cannot notify this item
        // by itself.
        if (this.IsConvertProcessStarted || FilesController.IsDragFilesEnabled)
          return false;
        return true;
      }
    }

    /// <summary>
    /// Lets outside code announce IsEnabledChangeVideoName again after
    /// FilesController.IsDragFilesEnabled changes.
    /// </summary>
    internal void RefreshEnabledChangeVideoName() {
      base.OnPropertyChanged("IsEnabledChangeVideoName");
    }

    /// <summary>
    /// Открыть сконвертированный файл
    /// </summary>
    public ICommand PlayVideoFileAfterConvert {
      get {
        // GetOrCreateCommand comes from ViewModelBase.Commands and receives the property expression
        // together with the action to run.
        return Commands.GetOrCreateCommand(() => PlayVideoFileAfterConvert, PlayConvertedVideoFile);
      }
    }

    public ICommand DeleteCommand {
      get {
        return Commands.GetOrCreateCommand(() => DeleteCommand, DeleteFileFromList);
      }
    }

    void DeleteFileFromList() {
      // Removes this item through the shared controller; once the list is empty, the start form is
      // shown again.
      FilesController.Instance.RemoveFile(this);

      // надпись "Перетащите файлы..."
      if (FilesController.Instance.GetCountFiles() == 0)
        AppVM.Instance.ShowStartForm();
    }

    void PlayConvertedVideoFile() {
      PlayVideo(this.FileInfoResultConvert);
    }   

    void PlayVideo( FileInfo file) {
      // A null or missing file is ignored silently. UseShellExecute passes the path to the shell,
      // so the file opens in whatever program Windows associates with its extension.
      if ( file != null && file.Exists) {
        using (System.Diagnostics.Process process = new System.Diagnostics.Process()) {
          process.StartInfo.FileName = file.FullName;
          process.StartInfo.UseShellExecute = true;
          process.Start();
        }

      }
    }
  }
}
