using System;

namespace Sytemex.Converter.UI.Model
{
	/// <summary>
	/// Размер кадра
	/// </summary>
	internal class FrameSize
	{
		private string _code;
		private FrameRatio _aspect;

		public int Height
		{
			get { return _height; }
		}

		public int Width
		{
			get { return _width; }
		}

		/// <summary>
		/// Код(имя) размера кадра.
		/// У каждого размера кадра должен быть свой код 
		/// </summary>
		public string Code
		{
			get { return _code; }
		}

		/// <summary>
		/// Получить или установить значение, определяющее соотношение сторон
		/// </summary>
		public double AspectRatio
		{
			get
			{
				if (_aspect != null)
					return _aspect.AspectRatio;
				else
					return (int)(((double)Width / Height) * 10000) / 10000d;
			}
		}

		/// <summary>
		/// Получить или установить значение, определяющее соотношение сторон (4/3, 16/9)
		/// </summary>
		public FrameRatio FrameAspectRatio
		{
			get { return _aspect; }
		}

		private int _height = 0;
		private int _width = 0;

		/// <summary>
		/// Размеры кадра(Extended)
		/// </summary>
		/// <param name="width">Ширина</param>
		/// <param name="height">Высота</param>
		public FrameSize(int width, int height)
		{
			_code = TryGetCode(width, height);
			_height = height;
			_width = width;
		}

		/// <summary>
		/// Размеры кадра
		/// </summary>
		/// <param name="code">Код(Имя) размера кадра. Пример: ntsc, woxga.name</param>
		/// <param name="height">Высота</param>
		/// <param name="width">Ширина</param>
		internal FrameSize(string code, int width, int height)
		{
			_code = code;
			_height = height;
			_width = width;
		}

		internal FrameSize(string code, int width, int height, FrameRatio aspect)
			: this(code, width, height)
		{
			_aspect = aspect;
		}

		/// <summary>
		/// Попробовать взять код по высоте ширине
		/// </summary>
		internal string TryGetCode(int width, int height)
		{
			return FrameSizes.GetCodeBySize(width, height);
		}

		public override string ToString()
		{
			return _width.ToString() + "x" + _height.ToString();
		}
	}
}
