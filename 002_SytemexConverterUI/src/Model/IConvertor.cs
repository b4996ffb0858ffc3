/*
 * Declares the delegate types that receive conversion progress and termination reports.
 */
using System;
using CAVEditLib;
namespace Sytemex.Converter.UI.Model 
{
  public delegate void ProgressInfoHandler(ICProgressInfo info);
  public delegate void TerminateInfoHandler(ICTerminateInfo info);
}
