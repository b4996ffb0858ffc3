using System;
using System.IO;
using System.Collections.Generic;
using Sytemex.Converter.UI.ViewModel;
using Sytemex.Converter.UI.Utils;

using Microsoft.Win32;

namespace Sytemex.Converter.UI.Model
{
	public static class FilesInput
	{
		/// <summary>
		/// Возникает, когда обработан очередной файл при добавлении файлов в список конвертации
		/// </summary>
		public static event EventHandler<AddingFilesEventArgs> OnProcessedFile;

		/// <summary>
		/// Получить или установить параметр, определяющий
		/// нужно ли остановить работу с файлами
		/// </summary>
		public static bool Stop
		{
			get;
			set;
		}

		/// <summary>
		/// Добавить файлы для конвертации с помощью диалогового окна выбора файлов
		/// </summary>
		internal static void AddFilesByDialog()
		{
			try
			{
				string[] fileNames = GetSelectedFilesByDialog();
				AddFiles(fileNames);
			}
			catch (Exception ex)
			{
				Logger.WriteError("AddFilesByDialog()", "Ошибка во время формирования списка файлов: ", ex);
			}
		}

		/// <summary>
		/// Получить обработанные файлы
		/// </summary>
		/// <param name="fileNames">Входные файлы</param>
		internal static void AddFiles(string[] fileNames)
		{
			try
			{
				if (fileNames == null)
					throw new ArgumentNullException("fileNames");

				StartAdding(fileNames.Length);
				AppVM.DoEvents();

				foreach (string f in fileNames)
				{
					if (!Stop)
					{
						try
						{
							ProcessInputFile(f);
						}
						catch (Exception ex)
						{
							Logger.WriteError("AddFiles()", "Ошибка при добавлении файла '" + f + "': ", ex);
						}
					}
				}
				FinishedAdding();
			}
			catch (Exception ex)
			{
				Logger.WriteError("AddFiles()", "Ошибка во время формирования списка файлов: ", ex);
			}
		}

		#region Private methods

		private static string[] GetSelectedFilesByDialog()
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Multiselect = true;
			ofd.Filter = Config.IsAudio ? Helpers.GetAudioFilesFormatsFilter() : Helpers.GetVideoFilesFormatsFilter();
			var dr = ofd.ShowDialog();
			if (dr.HasValue && dr.Value == true)
				if (ofd.FileNames != null)
					return ofd.FileNames;
			return new string[] { };
		}

		/// <summary>
		/// Проиходит перед обработкой файлов
		/// </summary>
		private static void StartAdding(int filesCount)
		{
			_inputResult.Clear();
			if (OnProcessedFile != null)
				OnProcessedFile(null, new StartedAddingFilesEventArgs(filesCount));
		}

		/// <summary>
		/// Произходит после завершения добавления файлов
		/// </summary>
		private static void FinishedAdding()
		{
			if (OnProcessedFile != null)
				OnProcessedFile(null, new FinishedAddingFilesEventArgs(_inputResult.ToArray(), Stop));
			Stop = false;
			_inputResult.Clear();
		}

		/// <summary>
		/// Обработка файлов для конвертации
		/// </summary>
		private static void ProcessInputFile(string fileName)
		{
			if (!File.Exists(fileName))
				return;
			FileForConvert newFile = new FileForConvert(new FileInfo(fileName));
			VideoRenderer.Instance.ReadFileDataInputOption(newFile);
			if (OnProcessedFile != null)
				OnProcessedFile(null, new AddingCurrentFileEventArgs(newFile));
			_inputResult.Add(newFile);
		}
		private static List<FileForConvert> _inputResult = new List<FileForConvert>();

		#endregion
	}
}
