using System;

namespace Sytemex.Converter.UI.Model
{
	/// <summary>
	/// Соотношение сторон экрана
	/// </summary>
	internal class FrameRatio
	{
		private double _aspectRatio;
		/// <summary>
		/// Соотношение сторон экрана, даблом
		/// </summary>
		internal double AspectRatio
		{
			get { return _aspectRatio; }
			set { _aspectRatio = value; }
		}

		private string _aspectRatioString;
		/// <summary>
		/// Соотношение сторон экрана, строчный вид
		/// </summary>
		internal string AspectRatioString
		{
			get { return _aspectRatioString; }
			set { _aspectRatioString = value; }
		}

		private int _aspectHeight;
		/// <summary>
		/// Высота в единицах измерения (9), из соотношения 16:9
		/// </summary>
		internal int AspectHeight
		{
			get { return _aspectHeight; }
			set { _aspectHeight = value; }
		}

		private int _aspectWidth;
		/// <summary>
		/// Ширина в единицах измерения (16), из соотношения 16:9
		/// </summary>
		internal int AspectWidth
		{
			get { return _aspectWidth; }
			set { _aspectWidth = value; }
		}

		/// <summary>
		/// Соотношение сторон: 4х3
		/// </summary>
		internal static FrameRatio Aspect4x3 
		{ 
			get { return _ratio4x3; } 
		}
		
		/// <summary>
		/// Соотношение сторон: 16х9
		/// </summary>
		internal static FrameRatio Aspect16x9 
		{ 
			get { return _ratio16x9; }
		}

		private FrameRatio(string strAspect, double aspect, int aspectWidth, int aspectHeight)
		{
			AspectRatio = aspect;
			AspectRatioString = strAspect;
			AspectHeight = aspectHeight;
			AspectWidth = aspectWidth;
		}

		private static FrameRatio _ratio4x3 = new FrameRatio("4:3", 1.3333, 4, 3);
		private static FrameRatio _ratio16x9 = new FrameRatio("16:9", 1.7777, 16, 9);
	}
}
