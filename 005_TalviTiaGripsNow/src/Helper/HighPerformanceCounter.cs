/*
 * Times named sections of work with one Stopwatch and logs a start line, then a stop line with the
 * elapsed milliseconds. The constructor starts timing at once, using the calling method's text as
 * the label. The other start methods build a label from a request type name, and optionally a
 * response type name, then go through StartMeasure(string).
 */
using System;
using System.Diagnostics;
using System.Reflection;
using TalviTia.GripsNow.localization;
using log4net;
using TalviTia.GripsNow.Log;

namespace TalviTia.GripsNow.Helper
{
    internal class HighPerformanceCounter
    {
        /// <summary>
        /// Created when the class is first used; if InitLogger throws here, the failure surfaces as
        /// a TypeInitializationException.
        /// </summary>
        private static readonly ILog logger = Logging.InitLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private readonly Stopwatch stopWatch;
        /// <summary>
        /// Label of the current measurement. While measurement is enabled, every start call
        /// overwrites it, even when the stopwatch is already running, so StopMeasure reports the
        /// latest label.
        /// </summary>
        private string startLogMessage = string.Empty;

        #region Constructor

        internal HighPerformanceCounter(MethodBase callingMethod)
        {
            stopWatch = new Stopwatch();
            StartMeasure(callingMethod);
        }

        #endregion

        #region Public Methods

        internal void StartMeasure(MethodBase callingMethod)
        {
            StartMeasure(callingMethod.ToString());
        }

        internal void StartMeasureValidation(object request)
        {
            StartMeasure(string.Format(Locals.MsgValidate, request.GetType().Name));
        }

        internal void StartMeasureSendReceive(object request, Type responde)
        {
            StartMeasure(string.Format(Locals.MsgSendReceive, request.GetType().Name, responde.Name));
        }

        internal void StartMeasure(string startMessage)
        {
            // With the flag off nothing starts, so StopMeasure finds the stopwatch idle and logs
            // nothing.
            if (GripsNowProperties.HighPerformanceMeasurement)
            {
                startLogMessage = startMessage;

                if (stopWatch.IsRunning == false)
                {
                    Logging.LogMessage(logger, Logging.LogClass.Info, Locals.MsgHighPerformanceCounterStart + ": " + startLogMessage);
                    stopWatch.Start();
                }
                else //Stopwatch already running.
                {
                    Logging.LogMessage(logger, Logging.LogClass.Info, Locals.MsgHighPerformanceCounterCounterAllreadyStarted);
                }
            }
        }

        internal void StopMeasure()
        {
            // The stopwatch is never reset, so a later start resumes from the previous total: a 40
            // ms run followed by a 25 ms run is logged as 65 ms.
            if (stopWatch.IsRunning == true)
            {
                stopWatch.Stop();
                Logging.LogMessage(logger, Logging.LogClass.Info, Locals.MsgHighPerformanceCounterStop + ": " + startLogMessage + " " +
                    "[" + Locals.MsgHighPerformanceCounterDuration + ": " + stopWatch.ElapsedMilliseconds + " " + Locals.MsgHighPerformanceCounterMilliseconds + "]");
            }
        }

        #endregion
    }
}
