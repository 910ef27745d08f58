/*
 * Parses command-line arguments of the form key=value into static settings, which the rest of the
 * program reads through the read-only properties at the bottom. ValidateCMDArgs walks each
 * argument and records the input file, the output target (a file path or printing) and an action
 * keyword. It uses DirectoryValid to create a missing output folder and ActionIsAvailable to check
 * the action against a fixed list. Any exception raised while parsing is logged and rethrown
 * wrapped in a GripsNowException. Because the settings live in static fields, ValidateCMDArgs has
 * to run before the properties are read.
 */
using System;
using System.IO;
using System.Reflection;
using TalviTia.GripsNow.Log;
using TalviTia.GripsNow.UserDefinedExceptions;
using TalviTia.GripsNow.localization;
using TalviTia.GripsNow.Helper;
using log4net;

namespace TalviTia.GripsNow
{
	internal sealed class ArgumentValidation
	{
		/// <summary>
		/// Returns true when the arguments allow a run: an existing input file plus an output
		/// target, a help request, or one of five actions that need no files. For example,
		/// {"-input=a.xml", "output=print", "action=issuecheque"} with a.xml present sets
		/// inputArgFound and sendToPrinter, so the result is true; without the output argument it
		/// would be false.
		/// </summary>
		internal static bool ValidateCMDArgs(string[] args)
		{
			var result = false;

			// Null or empty args skip parsing and only log the help hint, so the method returns
			// false.
			if (args != null && args.Length > 0)
			{
				var inputArgFound = false;
				HighPerformanceCounter perfCounter = new HighPerformanceCounter(MethodBase.GetCurrentMethod());
				var value = string.Empty;
				
				try
				{
					foreach (var arg in args)
					{
						string[] tmp;
						if(arg.Contains("="))
						{
							tmp = arg.Split(new[]{'='});	
						}else tmp = new[]{arg};

						// Keys are lowercased and lose every hyphen, so "-Input", "--input" and
						// "input" all reach the same case; an argument without "=" gets an empty
						// value.
						var k = tmp[0].ToLower().Replace("-","");
						value = string.Empty;
						
						if(tmp.Length>1) value = tmp[1].ToLower();
						
						switch(k)
						{
							case "input"	:
								var fi = new FileInfo(value);
								if(fi.Exists)
								{
									inputArgFound = true;
									inputFile = fi.FullName;
									Logging.LogMessage(logger, Logging.LogClass.Info, Locals.InputfileExists + " " + fi.DirectoryName);	
								}
								else
								{
									var lf = new FileNotFoundException(Locals.ExFileNotFoundInGivenArg 	+ Environment.NewLine
									                   					+ Locals.InputfileExists + " "  
									                   					+ fi.DirectoryName);
									
									Logging.LogMessage(logger
									                   ,Logging.LogClass.Error
									                   ,lf
									                   ,value);
									
									// This exception is caught below and rewrapped, so callers see
									// a GripsNowException rather than a FileNotFoundException.
									throw lf;
								}
							break;
							
							case "output"	:
								// The literal value print selects the printer instead of a file
								// path.
								if("print" != value)
								{
									fi = new FileInfo(value);
									
									// DirectoryValid creates the folder when it is missing and
									// throws when that fails.
									saveToFilesystem = DirectoryValid(fi.DirectoryName);
									if(saveToFilesystem)
									{
										outputFile = fi.FullName;
										Logging.LogMessage(logger, Logging.LogClass.Info, Locals.OutputfileExists + " " + fi.DirectoryName);
									}
									else
									{
										var lf = new FileNotFoundException(Locals.ExFileNotFoundInGivenArg + Environment.NewLine 
										                   					+ Locals.InputfileExists + " "
										                   					+ fi.DirectoryName);
										
										Logging.LogMessage( logger
										                   ,Logging.LogClass.Error
										                   ,lf
										                   ,fi.DirectoryName);
											throw lf;
									}
								}
							else
							{
								sendToPrinter = true;
							}
							break;
							
							case "action"	: ActionIsAvailable(value);
							break;
							
							case "performance":
								performance = true;
							break;
								
							case "help"	:
							case "?"	:
								doThis = "help";
								showHelp = true;
								break;
							
							// Unknown keywords are only logged, and parsing continues with the
							// next argument.
							default		: Logging.LogMessage(logger, Logging.LogClass.Error, Locals.ErrKeywordNotKnown, k);
							break;
						}
					}
				}
				catch(Exception ex)
				{
					// Every exception from the loop, including an unknown action keyword, ends up
					// here and is rethrown with the input-file and output-folder error code.
					LogAndThrowInputFileAndOutputFolderInvalidException (ex, value);
				}
				finally
				{
                    perfCounter.StopMeasure();
				}

				result =  (inputArgFound && (saveToFilesystem || sendToPrinter))
					|| showHelp 
					|| doThis == "getdeskconfiguration"
					|| doThis == "getglobalconfiguration"
					|| doThis == "getchildshops"
					|| doThis == "getcondensedtred"
					|| doThis == "getblockedcountries";

			}
			else // display help in log
			{
				Logging.LogMessage(logger, Logging.LogClass.Info, Locals.MsgCallHelp);
			}

			return result;
		}

		/// <summary>
		/// Returns true if the folder exists or could be created; a failing CreateDirectory, for
		/// example on a null path, is logged as fatal and rethrown as GripsNowException.
		/// </summary>
		internal static bool DirectoryValid(string path)
		{
			var result = false;
			
			if(!Directory.Exists(path))
			{
				HighPerformanceCounter perfCounter = new HighPerformanceCounter(MethodBase.GetCurrentMethod());

				try
				{
				   Directory.CreateDirectory(path);
			    	result = true;
				}
				catch(Exception ex)
				{
					Logging.LogMessage(logger, Logging.LogClass.Fatal, ex, path);
					throw new GripsNowException("Locals.ExDirectoryInvalidException", ex, 
						GripsNowException.ErrorCodes.DirectoryInvalidException);
				}
				finally
				{
					perfCounter.StopMeasure();
				}
			}else
				result = true;
				
			return result;
		}

		/// <summary>
		/// Stores the lowercased keyword in doThis when it appears in the fixed list below,
		/// otherwise throws ActionKeywordException.
		/// </summary>
		private static void ActionIsAvailable(string arg)   
		{
			HighPerformanceCounter perfCounter = new HighPerformanceCounter(MethodBase.GetCurrentMethod());

			var hits = 0;
			// Cleared first so that a rejected keyword leaves no earlier action in place.
			doThis = null;

			switch (arg.ToLower())
			{
				case "issuecheque"  : hits++;	break;
                case "issuechequerendered": hits++; break;
				case "istouristeligible": hits++; break;
				case "getchildshops": hits++; break;
				case "getdeskconfiguration": hits++; break;
				case "getglobalconfiguration": hits++; break;
				case "renderresult": hits++; break;
				case "voidcheque": hits++; break;
				case "reissuerenderedcheque": hits++; break;
				case "reissuecheque": hits++; break;
                case "getcondensedtred": hits++; break;
				case "getblockedcountries": hits++; break;
			}
			
			if (hits.Equals(1))
			{
				doThis = arg.ToLower();
				Logging.LogMessage(logger, Logging.LogClass.Debug, Locals.KeywordFound + " " + doThis);
			}
			else
			{
				if (hits == 0) throw new ActionKeywordException(Locals.ExNoKeywordsFound);
				else if (hits > 1) throw new ActionKeywordException(Locals.ExMoreThenOneKeywordsFound);
			}
            perfCounter.StopMeasure();
        }

		private static void LogAndThrowInputFileAndOutputFolderInvalidException(Exception ex, object value)
		{
			Logging.LogMessage(logger, Logging.LogClass.Fatal, ex, value);
			throw new GripsNowException("Locals.ExInputFileAndOutputFolderInvalidException", ex, 
                GripsNowException.ErrorCodes.InputFileAndOutputFolderInvalidException);
		}

		#region private members
		/// <summary>
		/// The logger is named after this class through the declaring type of the static
		/// initializer.
		/// </summary>
		private static readonly ILog logger = Logging.InitLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// These static fields keep their values for the lifetime of the process and are shared by
		/// every call to ValidateCMDArgs.
		/// </summary>
		private static string doThis = null;
		private static string inputFile = null;
		private static string outputFile = null;
		private static bool sendToPrinter = false;
		private static bool saveToFilesystem = false;
	    /// <summary>
	    /// Stays null unless the performance keyword was given; nothing here sets it to false.
	    /// </summary>
	    private static bool? performance = null;
		private static bool showHelp = false;
		#endregion

		#region public members
		internal static string DoThis { get { return doThis; } }
		internal static string InputFile { get { return inputFile; } }
		internal static string OutputFile { get { return outputFile; } }
		internal static bool SendToPrinter { get { return sendToPrinter; } } 
		internal static bool SaveToFilesystem { get { return saveToFilesystem; } }
		public static Nullable<bool> Performance { get { return performance; } }
		#endregion
	}
}
