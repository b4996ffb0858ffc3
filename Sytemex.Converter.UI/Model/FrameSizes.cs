using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Sytemex.Converter.UI.Model
{
	/// <summary>
	/// Информация о всех поддерживаемых стандартных форматах видео
	/// </summary>
	internal class FrameSizes
	{
		private static Dictionary<string, FrameSize> _dic = new Dictionary<string, FrameSize>();
		private static List<FrameSize> _lstFrameSizesForBaseFormat = new List<FrameSize>();
		internal static readonly FrameSize ORIGINAL_FRAME_SIZE = new FrameSize(-1, -1);

		/// <summary>
		/// Получить коллекцию информации о всех поддерживаемых форматах видео
		/// </summary>
		private static Dictionary<string, FrameSize> Dic
		{
			get { return _dic; }
		}

		static FrameSizes()
		{
			_dic = new Dictionary<string, FrameSize>();
			GetDictionaryItems();
		}

		/// <summary>
		/// Все существующие форматы
		/// </summary>
		internal static ReadOnlyCollection<FrameSize> FrameSizesAll
		{
			get { return new ReadOnlyCollection<FrameSize>(new List<FrameSize>(Dic.Values)); }
		}

		/// <summary>
		/// Форматы для основного формата конвертации
		/// </summary>
		internal static ReadOnlyCollection<FrameSize> FrameSizesForBaseFormat
		{
			get { return new ReadOnlyCollection<FrameSize>(_lstFrameSizesForBaseFormat); }
		}

		/// <summary>
		/// Информация обо всех Cif форматах
		/// </summary>
		public static IList<FrameSize> FrameSizes3GP
		{
			get { return new ReadOnlyCollection<FrameSize>((from x in Dic where x.Key.ToUpper().Contains("CIF") select x.Value).ToArray()); }
		}

		/// <summary>
		/// Получить всю коллекцию существующих форматов
		/// </summary>
		private static void GetDictionaryItems()
		{
			AddFrameSize("whuxga", 7680, 4800);
			AddFrameSize("whsxga", 6400, 4096);
			AddFrameSize("hsxga", 5120, 4096);

			AddFrameSize("wquxga", 3840, 2400);
			AddFrameSize("wqsxga", 3200, 2048);
			AddFrameSize("qsxga", 2560, 2048);

			AddFrameSize("woxga", 2560, 1600);
			AddFrameSize("qxga", 2048, 1536, FrameRatio.Aspect4x3);
			AddFrameSize("wuxga", 1920, 1200);
			AddFrameSize("hd1080", 1920, 1080, true);

			AddFrameSize("uxga", 1600, 1200, FrameRatio.Aspect4x3);
			AddFrameSize("wsxga", 1600, 1024);
			AddFrameSize("16cif", 1408, 1152);

			AddFrameSize("wxga", 1366, 768);
			AddFrameSize("sxga", 1280, 1024);
			AddFrameSize("hd720", 1280, 720, FrameRatio.Aspect16x9, true);
			AddFrameSize("xga", 1024, 768, FrameRatio.Aspect4x3);

			AddFrameSize("wvga", 852, 480);

			AddFrameSize("svga", 800, 600, FrameRatio.Aspect4x3);

			AddFrameSize("4cif", 704, 576, true);
			AddFrameSize("vga", 640, 480, FrameRatio.Aspect4x3, true);
			AddFrameSize("ega", 640, 350);
			AddFrameSize("cif", 352, 288, true);
			AddFrameSize("qvga", 320, 240, FrameRatio.Aspect4x3, true);
			AddFrameSize("cga", 320, 200, true);				

			AddFrameSize("qcif", 176, 144, true);
			AddFrameSize("qqvga", 160, 120, FrameRatio.Aspect4x3);
			AddFrameSize("sqcif", 128, 96, FrameRatio.Aspect4x3);
		}

		/// <summary>
		/// Добавить FrameSize в коллекцию
		/// </summary>
		/// <param name="code">Код(name) FrameSize, который будет доступен при обращении к коллекции FrameSizes</param>
		/// <param name="width">Ширина кадра</param>
		/// <param name="height">Высота кадра</param>
		/// <param name="addToBaseFormatList">Пометить данный FameSize как базовый, формат будет добавлен в коллекцию FrameSizesForBaseFormat</param>
		private static void AddFrameSize(string code, int width, int height, bool addToBaseFormatList)
		{
			AddFrameSize(code, width, height, null, addToBaseFormatList);
		}

		/// <summary>
		/// Добавить FrameSize в коллекцию
		/// </summary>
		/// <param name="code">Код(name) FrameSize, который будет доступен при обращении к коллекции FrameSizes</param>
		/// <param name="width">Ширина кадра</param>
		/// <param name="height">Высота кадра</param>
		private static void AddFrameSize(string code, int width, int height)
		{
			AddFrameSize(code, width, height, null, false);
		}

		/// <summary>
		/// Добавить FrameSize в коллекцию
		/// </summary>
		/// <param name="code">Код(name) FrameSize, который будет доступен при обращении к коллекции FrameSizes</param>
		/// <param name="width">Ширина кадра</param>
		/// <param name="height">Высота кадра</param>
		/// <param name="frameRatio">Соотношение сторон</param>
		private static void AddFrameSize(string code, int width, int height, FrameRatio frameRatio)
		{
			AddFrameSize(code, width, height, frameRatio, false);
		}

		/// <summary>
		/// Добавить FrameSize в коллекцию
		/// </summary>
		/// <param name="code">Код(name) FrameSize, который будет доступен при обращении к коллекции FrameSizes</param>
		/// <param name="width">Ширина кадра</param>
		/// <param name="height">Высота кадра</param>
		/// <param name="addToBaseFormatList">Пометить данный FameSize как базовый, формат будет добавлен в коллекцию FrameSizesForBaseFormat</param>
		private static void AddFrameSize(string code, int width, int height, FrameRatio frameRatio, bool addToBaseFormatList)
		{
			if (!Dic.ContainsKey(code)) Dic.Add(code, new FrameSize(code, width, height, frameRatio));
			if (addToBaseFormatList) _lstFrameSizesForBaseFormat.Add(Dic[code]);
		}

		/// <summary>
		/// Получить FrameSize по коду
		/// </summary>
		/// <param name="code">Код(name) FrameSize (Например: 'woxga', 'ntsc',)</param>
		public static FrameSize GetFrameSize(string code)
		{
			if (Dic.ContainsKey(code)) return Dic[code]; else return null;
		}

		/// <summary>
		/// Попробовать получить код FrameSize по ширине и высоте
		/// </summary>
		internal static string GetCodeBySize(int width, int height)
		{
			var belongFrameSizes = _dic.Values.Where(x => x.Width == width && x.Height == height).ToArray();
			if (belongFrameSizes.Length > 0) return belongFrameSizes[0].Code;
			return string.Empty;
		}
	}
}
