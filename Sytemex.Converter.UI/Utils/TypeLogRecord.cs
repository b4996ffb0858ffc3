/*
 * Defines kinds of log record; None, listed first, is the default value.
 */
using System;

namespace Sytemex.Converter.UI.Utils
{
	/// <summary>
	/// Тип записи в логе
	/// </summary>
	public enum TypeLogRecord
	{
	    None,
        Error,
        Warning,
        Info
	}
}
