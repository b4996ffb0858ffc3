using System;

using Sytemex.Converter.UI.Model;

namespace Sytemex.Converter.UI.Model
{
	public class ConvertedEventArgs : EventArgs
	{
		private readonly bool _convertedResult;

		public bool ConvertedResult
		{
			get { return _convertedResult; }
		}

		public ConvertedEventArgs(bool result)
			: base()
		{
			_convertedResult = result;
		}
	}

	public abstract class AddingFilesEventArgs : EventArgs
	{
		protected AddingFilesEventArgs()
		{ }
	}

	/// <summary>
	/// Начато добавление файлов в список
	/// </summary>
	public class StartedAddingFilesEventArgs : AddingFilesEventArgs
	{
		private int _count;

		/// <summary>
		/// Количество файлов, которые будут добавлены
		/// </summary>
		public int Count
		{
			get { return _count; }
		}

		/// <summary>
		/// Начато добавление файлов в список
		/// </summary>
		public StartedAddingFilesEventArgs(int count)
			: base()
		{
			_count = count;
		}
	}

	/// <summary>
	/// Закончено добавление файлов в список
	/// </summary>
	public class FinishedAddingFilesEventArgs : AddingFilesEventArgs
	{
		private FileForConvert[] _files;
		private bool _isInterrupted;

		/// <summary>
		/// Добавленные файлы
		/// </summary>
		public FileForConvert[] Files
		{
			get { return _files; }
		}

		/// <summary>
		/// Работа потока была прервана
		/// </summary>
		public bool IsInterrupted
		{
			get { return _isInterrupted; }
		}

		/// <summary>
		/// Закончено добавление файлов в список
		/// </summary>
		public FinishedAddingFilesEventArgs(FileForConvert[] files, bool isInterrupted)
		{
			_files = files;
			_isInterrupted = isInterrupted;
		}
	}

	/// <summary>
	/// Добавляется текущий файл
	/// </summary>
	public class AddingCurrentFileEventArgs : AddingFilesEventArgs
	{
		private FileForConvert _file;

		/// <summary>
		/// Текущий добавленный файл
		/// </summary>
		public FileForConvert File
		{
			get { return _file; }
		}

		/// <summary>
		/// Добавляется текущий файл
		/// </summary>
		public AddingCurrentFileEventArgs(FileForConvert file)
			: base()
		{
			_file = file;
		}
	}
}
