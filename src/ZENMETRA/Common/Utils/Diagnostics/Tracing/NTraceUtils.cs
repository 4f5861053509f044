/*
 * Static helpers turn a message pack and its exception chain into text, and a generic base
 * configures the System.Diagnostics.Trace listeners and offers level-filtered logging calls.
 * Configure clears the process-wide listener list and rebuilds it from an NTraceSettings object if
 * one is set, otherwise from app settings, adding console, event log, file and FluentD listeners
 * as the settings enable them. Each logging call builds a TMsgPack with a lazy message and checks
 * its level against the configured level and an optional shared condition provider. Add then
 * rotates oversized log files and passes the pack to Trace.WriteLine. Configure must run first,
 * since the level stays at Fatal until then.
 */
using System.Diagnostics;

using System;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using ZENMETRA.Common.Utils.Extensions;
using ZENMETRA.Common.Types.Trace;
using ZENMETRA.Common.Types.Patterns;
using System.Reflection;
using System.Linq;
using ZENMETRA.Common.Types.Settings;
using ZENMETRA.Common.Utils.Settings;
using ZENMETRA.Services.Log.Core.Models;

namespace ZENMETRA.Common.Utils.Diagnostics.Tracing
{
    public static class NTraceUtils
    {
        /// <summary>
        /// Output callbacks: plain text, text with a category, and text together with the pack it
        /// came from.
        /// </summary>
        public delegate void BaseWriteLine(string message);
        public delegate void BaseWriteLineCtg(string message, string category);
        public delegate void BaseWriteLineMsgPack(string message, object msgPack);

        /// <summary>
        /// Writes the pack's text, using the categorised callback only when the pack returns a
        /// category; an exception on the pack then adds a second line through the same choice of
        /// callback, holding just the innermost message from GetBaseExceptionMessage.
        /// </summary>
        public static void NTraceWriteLine<TMsgPack>(BaseWriteLineCtg writelineCtgDlg, BaseWriteLine writelineDlg, TMsgPack content) where TMsgPack : NTraceMsgPack
        {
            string ctg = content.GetCategoryString();
            if (ctg.Assigned())
            {
                writelineCtgDlg(content.ToString(), ctg);
            }
            else
            {
                writelineDlg(content.ToString());
            }

            if (content.Ex.Assigned())
            {
                if (ctg.Assigned())
                {
                    writelineCtgDlg(GetBaseExceptionMessage(content.Ex), ctg);
                }
                else
                {
                    writelineDlg(GetBaseExceptionMessage(content.Ex));
                }
            }
        }

        /// <summary>
        /// Hands both the text and the pack itself to the callback, so the receiver can read the
        /// pack's own fields such as its exception.
        /// </summary>
        public static void NTraceWriteLine<TMsgPack>(BaseWriteLineMsgPack writelineDlg, TMsgPack content) where TMsgPack : NTraceMsgPack
        {
            writelineDlg(content.ToString(), content);
        }

        /// <summary>
        /// Recurses to the innermost exception before appending, so with a builder the blocks run
        /// innermost first: for A wrapping B wrapping C the builder holds C, then B, then A, each
        /// block giving Message, Source, TargetSite and StackTrace with a blank line before every
        /// field. Without a builder the return is the innermost Message, or the next outer one's
        /// when that is not assigned.
        /// </summary>
        private static string FetchDetailsAndReturnRealMsg(Exception ex, StringBuilder sb = null)
        {
            var realMessage = string.Empty;
            if (ex.InnerException.Assigned())
            {
                realMessage = FetchDetailsAndReturnRealMsg(ex.InnerException, sb);
            }

            if (sb.Assigned())
            {
                if (sb.Length > 0)
                    sb.Append(Environment.NewLine);

                sb.AppendLine(Environment.NewLine + "Message: " + ex.Message);
                sb.AppendLine(Environment.NewLine + "Source: " + ex.Source);
                sb.AppendLine(Environment.NewLine + "TargetSite: " + ex.TargetSite);
                sb.AppendLine(Environment.NewLine + "StackTrace: " + ex.StackTrace);
            }
            return !realMessage.Assigned() ?
                (!sb.Assigned() ? ex.Message : sb.ToString()) : realMessage;
        }

        /// <summary>
        /// Only the innermost exception's message, with no stack traces.
        /// </summary>
        public static string GetBaseExceptionMessage(Exception e)
        {
            return FetchDetailsAndReturnRealMsg(e);
        }

        /// <summary>
        /// The whole chain is read from the builder, not from the helper's return value, which at
        /// the top holds only the innermost block when there are inner exceptions.
        /// </summary>
        public static string GetExceptionMessageWithStackTrace(Exception e)
        {
            var sb = new StringBuilder();
            FetchDetailsAndReturnRealMsg(e, sb);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Base for a tracer whose concrete subclass is passed as TInstanceType to NSingleton, with
    /// every listener it adds closed over TMsgPack. Static fields here exist once per closed
    /// generic type, so each pack/instance pair has its own RootPath, TraceSettings and condition
    /// provider, while the Trace listener list it edits is process-wide.
    /// </summary>
    public abstract class NTraceBase<TMsgPack, TInstanceType> : NSingleton<TInstanceType>, IDisposable
        where TMsgPack : NTraceMsgPack, new()
        where TInstanceType : NTraceBase<TMsgPack, TInstanceType>, new()
    {

        public NTraceBase()
        {
        }

        /// <summary>
        /// Swaps each file writer that reports RequiresRecreate for a fresh timestamped one, then
        /// prunes old files. The lock serialises rotations between concurrent Add calls, and ToList
        /// copies the matches first because the loop removes and adds listeners. This runs on every
        /// Add, so each traced message costs a file existence and size check.
        /// </summary>
        private void RefreshListeners()
        {
            lock (Trace.Listeners)
            {
                Trace.Listeners.OfType<NTraceFileWriter<TMsgPack>>()
                              .Where((l) => l.RequiresRecreate())
                              .ToList()
                              .ForEach(lst =>
                              {
                                  // Closed before removal so its stream is flushed and released
                                  // before the replacement opens.
                                  lst.Close();
                                  Trace.Listeners.Remove(lst);

                                  Trace.Listeners.Add(GetNewTraceFileWriter());

                                  DeleteOldFiles();
                              });
            }
        }

        /// <summary>
        /// Set only when file logging is enabled: MaxFileSize in megabytes per file (see
        /// NTraceFileWriter.GetChunkSize) and MaxFileCount as the number of files to keep.
        /// </summary>
        private int MaxFileSize = 0;
        private int MaxFileCount = 0;

        /// <summary>
        /// Matches files named as GetNewTraceFileWriter names them, keeps only names that truly end
        /// in the extension, and sorts them descending ignoring case. As the stamp is
        /// yyyyMMdd_HHmmss the newest come first, and everything from index MaxFileCount on is
        /// deleted: with MaxFileCount 10 and 13 files, the three oldest go.
        /// </summary>
        private void DeleteOldFiles()
        {
            var dirname = Path.GetDirectoryName(FileLogPath);
            var fileName = Path.GetFileNameWithoutExtension(FileLogPath);
            var ext = Path.GetExtension(FileLogPath);

            if (Directory.Exists(dirname))
            {
                var files = Directory.GetFiles(dirname, fileName + "_*_*_*" + ext, SearchOption.TopDirectoryOnly)
                                     .Where((f) => f.EndsWith(ext))
                                     .OrderByDescending((f) => f, StringComparer.InvariantCultureIgnoreCase)
                                     .ToArray();

                for (int counter = MaxFileCount; counter < files.Length; counter++)
                {
                    // A file that can't be deleted, for example one still open, is skipped and
                    // tried again on the next pass.
                    try
                    {
                        File.Delete(files[counter]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Names the file from FileLogPath's base name, the local time to the second and the
        /// process id, so logs/app.log becomes
        /// logs/app_&lt;yyyyMMdd&gt;_&lt;HHmmss&gt;_&lt;pid&gt;.log. A directory that can't be
        /// created is ignored here, then reported by the check below when dirname is assigned and
        /// still missing.
        /// </summary>
        private NTraceFileWriter<TMsgPack> GetNewTraceFileWriter()
        {
            var ext = Path.GetExtension(FileLogPath);
            var dirname = Path.GetDirectoryName(FileLogPath);
            var fileName = Path.GetFileNameWithoutExtension(FileLogPath);

            try
            {
                if (!Directory.Exists(dirname))
                    Directory.CreateDirectory(dirname);
            }
            catch 
            { 
            }

            if (dirname.Assigned() &&
               !Directory.Exists(dirname))
                throw new Exception(
                   string.Format("Directory '{0}' not found for file based log",
                      dirname));

            return new NTraceFileWriter<TMsgPack>(Path.Combine(
                dirname,
                string.Format("{0}_{1}_{2}{3}",
                              fileName,
                              DateTime.Now.ToString("yyyyMMdd_HHmmss"),
                              Process.GetCurrentProcess().Id,
                              ext)),
              MaxFileSize);
        }

        /// <summary>
        /// Adds listeners in the order console (off by default), event log (on by default), file
        /// (off by default); AutoFlush defaults to false.
        /// </summary>
        private void ConfigureFromAppSettings()
        {
            try
            {
                // The level is read as an integer first, defaulting to Error; if that throws, the
                // setting is parsed as an NTraceLevel name.
                tLevel = (NTraceLevel)NAppSettings.ReadSetting<int>("ntrace.level", (int)NTraceLevel.Error);
            }
            catch (Exception)
            {
                tLevel = (NTraceLevel)Enum.Parse(typeof(NTraceLevel), NAppSettings.ReadSetting("ntrace.level", "Error"));
            }

            Trace.AutoFlush = NAppSettings.ReadSetting("ntrace.autoflush", false);

            if (NAppSettings.ReadSetting("ntrace.enableconsolelog", false))
            {
                Trace.Listeners.Add(new NTraceConsoleWriter<TMsgPack>());
            }

            if (NAppSettings.ReadSetting("ntrace.enableeventlog", true))
            {
                var entryAsm = Assembly.GetEntryAssembly();
                // The event source falls back to the entry assembly's name, or to a fixed text
                // when there is no entry assembly.
                var defaultSourceName = entryAsm.NotAssigned() ? "Default Source Name" : entryAsm.GetName().Name;
                var eventLogSourceName = NAppSettings.ReadSetting("ntrace.eventlogsourcename", defaultSourceName);
                var eventLogAppName = NAppSettings.ReadSetting("ntrace.eventlogappname", "Example Company");
                Trace.Listeners.Add(new NTraceEventLogWriter<TMsgPack>(eventLogAppName, Environment.MachineName, eventLogSourceName));
            }

            if (NAppSettings.ReadSetting("ntrace.enablefilelog", false))
            {
                // Relative paths are resolved against RootPath; a rooted setting replaces it, as
                // Path.Combine does. Defaults are 10 MB per file and 10 files kept.
                FileLogPath = Path.Combine(RootPath, NAppSettings.ReadSetting("ntrace.logfilepath", string.Empty));
                MaxFileSize = NAppSettings.ReadSetting("ntrace.filemaxsize", 10);
                MaxFileCount = NAppSettings.ReadSetting("ntrace.filemaxcount", 10);

                // The writer, which creates its file on opening, is added before pruning, so the
                // new file counts toward MaxFileCount.
                Trace.Listeners.Add(GetNewTraceFileWriter());

                DeleteOldFiles();
            }
        }

        /// <summary>
        /// Same steps as ConfigureFromAppSettings but driven by TraceSettings, adding listeners in
        /// the order console, file, FluentD, event log; the FluentD listener gets a level switch
        /// derived from the same TraceLevel and reuses EventLogSourceName.
        /// </summary>
        private void ConfigureFromTraceSettings()
        {
            tLevel = TraceSettings.TraceLevel;

            Trace.AutoFlush = TraceSettings.AutoFlush;

            if (TraceSettings.EnableConsoleLog)
            {
                Trace.Listeners.Add(new NTraceConsoleWriter<TMsgPack>());
            }

            if (TraceSettings.EnableFileLog)
            {
                FileLogPath = Path.Combine(RootPath, TraceSettings.FileLogPath);
                MaxFileSize = TraceSettings.FileMaxSize;
                MaxFileCount = TraceSettings.FileMaxCount;

                Trace.Listeners.Add(GetNewTraceFileWriter());

                DeleteOldFiles();
            }

            if(TraceSettings.EnableFluentDLog)
            {
                var options = new FluentdOptions()
                {
                    Host = TraceSettings.FluentDSettings.Host,
                    LingerEnabled = TraceSettings.FluentDSettings.LingerEnabled,
                    LingerTime = TraceSettings.FluentDSettings.LingerTime,
                    MaxSendQueue = TraceSettings.FluentDSettings.MaxSendQueue,
                    NoDelay = TraceSettings.FluentDSettings.NoDelay,
                    Port = TraceSettings.FluentDSettings.Port,
                    SendBufferSize = TraceSettings.FluentDSettings.SendBufferSize,
                    SendTimeout = TraceSettings.FluentDSettings.SendTimeout,
                    Tag = TraceSettings.FluentDSettings.Tag
                   
                };
                Trace.Listeners.Add(new NTraceFluentDLogWriter<TMsgPack>(options,
                      NTraceFluentDLogWriter<TMsgPack>.GetFluentLogLevelSwitch(TraceSettings.TraceLevel),TraceSettings.EventLogSourceName));
                

            }

            if (TraceSettings.EnableEventLog)
            {
                Trace.Listeners.Add(new NTraceEventLogWriter<TMsgPack>(TraceSettings.EventLogApplicationName, Environment.MachineName, TraceSettings.EventLogSourceName));
            }
        }

        /// <summary>
        /// Passes the pack as an object to Trace.WriteLine, so each listener's WriteLine(object)
        /// receives the pack itself; with doIndent the entry goes one indent level deeper, and
        /// finally restores the level even if a listener throws.
        /// </summary>
        protected void Add(TMsgPack msgPack, bool doIndent = true)
        {
            try
            {
                RefreshListeners();
                if (doIndent)
                    Trace.Indent();

                Trace.WriteLine(msgPack);
            }
            finally
            {
                if (doIndent)
                    Trace.Unindent();
            }
        }

        /// <summary>
        /// A caller's Lazy factory runs only when something reads Message.Value, so building the
        /// pack doesn't format the text.
        /// </summary>
        private TMsgPack BuildMessagePack(NTraceLevel level, Lazy<string> message, Exception error, NTraceExtraData extraData = null, params object[] otherProps)
        {
            return new TMsgPack()
            {
                Level = level,
                Message = message,
                Ex = error,
                ExtraData = extraData
            };
        }

        /// <summary>
        /// Stays at Fatal until Configure reads the configured level.
        /// </summary>
        private NTraceLevel tLevel = NTraceLevel.Fatal;
        private string FileLogPath = "";

		/// <summary>
		/// Shared across threads and guarded by a reader-writer lock that allows recursive
		/// acquisition by the same thread.
		/// </summary>
		private static INTraceConditionProvider fTraceCondition = null;
		private static System.Threading.ReaderWriterLockSlim traceConditionLocker = new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion);
        private static void setTraceCondition(INTraceConditionProvider value)
        {
            try
            {
                traceConditionLocker.EnterWriteLock();
                fTraceCondition = value;
            }
            finally
            {
                // Checked so ExitWriteLock isn't called when EnterWriteLock itself threw and the
                // lock was never taken.
                if (traceConditionLocker.IsWriteLockHeld)
                    traceConditionLocker.ExitWriteLock();
            }
        }
        private static INTraceConditionProvider getTraceCondition()
        {
            try
            {
                traceConditionLocker.EnterReadLock();
                return fTraceCondition;
            }
            finally
            {
                traceConditionLocker.ExitReadLock();
            }
        }
        

        /// <summary>
        /// Static, so setting it changes level checks for every instance of this closed generic
        /// type on all threads.
        /// </summary>
        public static INTraceConditionProvider TraceCondition
        {
            get
            {
                return getTraceCondition();
            }
            set
            {
                setTraceCondition(value);
            }
        }

        /// <summary>
        /// Base for relative file log paths in both configure methods.
        /// </summary>
        public static string RootPath = string.Empty;

        /// <summary>
        /// When assigned, Configure takes every setting from it and ignores app settings.
        /// </summary>
        public static NTraceSettings TraceSettings = null;

        /// <summary>
        /// Falls back to the configured tLevel when there is no provider, or its result is
        /// unassigned, has a false Result or an unassigned TraceLevel.
        /// </summary>
        private NTraceLevel GetConditionalTraceLevel()
        {
            if (TraceCondition.NotAssigned())
                return tLevel;

            var conditionResult = TraceCondition.ConditionEvaluation();
            if (!conditionResult.Assigned() ||
                    !conditionResult.Result ||
                    !conditionResult.TraceLevel.Assigned())
                return tLevel;
            return conditionResult.TraceLevel.Value;
        }

        /// <summary>
        /// Consulted only when Configure is called with forceReconfigure false.
        /// </summary>
        bool isConfigured = false;

        /// <summary>
        /// Flushes, closes and removes every current Trace listener, including any added elsewhere,
        /// before rebuilding; an unassigned NTrace.RootPath is first set to the application base
        /// directory. With the default forceReconfigure of true every call rebuilds; passing false
        /// makes calls after the first do nothing.
        /// </summary>
        public void Configure(bool forceReconfigure = true)
        {
            if (!isConfigured | forceReconfigure)
            {
                if (NTrace.RootPath.NotAssigned())
                    NTrace.RootPath = AppDomain.CurrentDomain.BaseDirectory;
                Trace.Flush();
                Trace.Close();
                Trace.Listeners.Clear();
                if (TraceSettings.Assigned())
                {
                    ConfigureFromTraceSettings();
                }
                else
                {
                    ConfigureFromAppSettings();
                }
                isConfigured = true;
            }
        }

        /// <summary>
        /// Each convenience overload builds a pack and calls the TMsgPack overload at the end of
        /// its group, which alone checks the level; the pack is built even when the level is off,
        /// but its Lazy message is not evaluated.
        /// </summary>
        public void Fatal(string message, bool doIndent = false)
        {
            Fatal(BuildMessagePack(NTraceLevel.Fatal, new Lazy<string>(() => message), null), doIndent);
        }

        public void Fatal(Lazy<string> message, Exception exception = null, bool doIndent = false)
        {
            Fatal(BuildMessagePack(NTraceLevel.Fatal, message, exception), doIndent);
        }

        public void Fatal(Exception e, bool doIndent = false)
        {
            // An exception without a message gets an empty message string.
            Fatal(BuildMessagePack(NTraceLevel.Fatal, new Lazy<string>(() => string.Empty), e), doIndent);
        }

        public void Fatal(string message, Exception e, bool doIndent = false)
        {
            Fatal(BuildMessagePack(NTraceLevel.Fatal, new Lazy<string>(() => message), e), doIndent);
        }

        public void Fatal(string message, NTraceExtraData extraData, Exception e = null, bool doIndent = false)
        {
            Fatal(BuildMessagePack(NTraceLevel.Fatal, new Lazy<string>(() => message), e, extraData), doIndent);
        }

        /// <summary>
        /// Every Fatal overload funnels here for the level check before Add.
        /// </summary>
        public void Fatal(TMsgPack mp, bool doIndent = false)
        {
            if (IsFatalEnabled)
                Add(mp, doIndent);
        }

        public void Error(string message, bool doIndent = false)
        {
            Error(BuildMessagePack(NTraceLevel.Error, new Lazy<string>(() => message), null), doIndent);
        }

        public void Error(Exception e, bool doIndent = false)
        {
            Error(BuildMessagePack(NTraceLevel.Error, new Lazy<string>(() => string.Empty), e), doIndent);
        }

        public void Error(string message, Exception e, bool doIndent = false)
        {
            Error(BuildMessagePack(NTraceLevel.Error, new Lazy<string>(() => message), e), doIndent);
        }

        public void Error(Lazy<string> message, Exception e = null, bool doIndent = false)
        {
            Error(BuildMessagePack(NTraceLevel.Error, message, e), doIndent);
        }

        public void Error(string message, NTraceExtraData extraData, Exception e = null, bool doIndent = false)
        {
            Error(BuildMessagePack(NTraceLevel.Error, new Lazy<string>(() => message), e, extraData), doIndent);
        }

        /// <summary>
        /// Every Error overload funnels here for the level check before Add.
        /// </summary>
        public void Error(TMsgPack mp, bool doIndent = false)
        {
            if (IsErrorEnabled)
                Add(mp, doIndent);
        }

        public void Info(Lazy<string> message, Exception ex, bool doIndent = false)
        {
            Info(BuildMessagePack(NTraceLevel.Info, message, ex), doIndent);
        }

        /// <summary>
        /// The string Info and Warn overloads wrap the text in a Lazy and go through the Lazy
        /// overload before reaching the pack overload.
        /// </summary>
        public void Info(string message, Exception ex, bool doIndent = false)
        {
            Info(new Lazy<string>(() => message), ex, doIndent);
        }

        public void Info(Lazy<string> message, bool doIndent = false)
        {
            Info(BuildMessagePack(NTraceLevel.Info, message, null), doIndent);
        }

        public void Info(string message, bool doIndent = false)
        {
            Info(new Lazy<string>(() => message), doIndent);
        }

        public void Info(string message, NTraceExtraData extraData, Exception e = null, bool doIndent = false)
        {
            Info(BuildMessagePack(NTraceLevel.Info, new Lazy<string>(() => message), e, extraData), doIndent);
        }

        public void Info(TMsgPack mp, bool doIndent = false)
        {
            if (IsInfoEnabled)
                Add(mp, doIndent);
        }

        public void Warn(Lazy<string> message, Exception ex, bool doIndent = false)
        {
            Warn(BuildMessagePack(NTraceLevel.Warning, message, ex), doIndent);
        }

        public void Warn(string message, Exception ex, bool doIndent = false)
        {
            Warn(new Lazy<string>(() => message), ex, doIndent);
        }

        public void Warn(Lazy<string> message, bool doIndent = false)
        {
            Warn(BuildMessagePack(NTraceLevel.Warning, message, null), doIndent);
        }

        public void Warn(string message, bool doIndent = false)
        {
            Warn(new Lazy<string>(() => message), doIndent);
        }

        public void Warn(string message, NTraceExtraData extraData, Exception e = null, bool doIndent = false)
        {
            Warn(BuildMessagePack(NTraceLevel.Warning, new Lazy<string>(() => message), e, extraData), doIndent);
        }

        /// <summary>
        /// Every Warn overload funnels here; note it uses NTraceLevel.Warning.
        /// </summary>
        public void Warn(TMsgPack mp, bool doIndent = false)
        {
            if (IsWarningEnabled)
                Add(mp, doIndent);
        }

        public void Verbose(Lazy<string> message, Exception ex, bool doIndent = false)
        {
            Verbose(BuildMessagePack(NTraceLevel.Verbose, message, ex), doIndent);
        }

        public void Verbose(string message, Exception ex, bool doIndent = false)
        {
            Verbose(new Lazy<string>(() => message), ex, doIndent);
        }

        public void Verbose(Lazy<string> message, bool doIndent = false)
        {
            Verbose(BuildMessagePack(NTraceLevel.Verbose, message, null), doIndent);
        }

        public void Verbose(string message, bool doIndent = false)
        {
            Verbose(new Lazy<string>(() => message), doIndent);
        }

        public void Verbose(string message, NTraceExtraData extraData, Exception e = null, bool doIndent = false)
        {
            Verbose(BuildMessagePack(NTraceLevel.Verbose, new Lazy<string>(() => message), e, extraData), doIndent);
        }

        /// <summary>
        /// Every Verbose overload funnels here for the level check before Add.
        /// </summary>
        public void Verbose(TMsgPack mp, bool doIndent = false)
        {
            if (IsVerboseEnabled)
                Add(mp, doIndent);
        }

        /// <summary>
        /// Enabled when the configured level, or failing that the condition's level, is at or above
        /// Fatal by enum order; the provider is asked only when tLevel alone doesn't enable the
        /// level.
        /// </summary>
        public bool IsFatalEnabled
        {
            get
            {
                return tLevel >= NTraceLevel.Fatal || GetConditionalTraceLevel() >= NTraceLevel.Fatal;
            }
        }

        public bool IsErrorEnabled
        {
            get
            {
                return tLevel >= NTraceLevel.Error || GetConditionalTraceLevel() >= NTraceLevel.Error;
            }
        }

        public bool IsWarningEnabled
        {
            get
            {
                return tLevel >= NTraceLevel.Warning || GetConditionalTraceLevel() >= NTraceLevel.Warning;
            }
        }

        public bool IsInfoEnabled
        {
            get
            {
                return tLevel >= NTraceLevel.Info || GetConditionalTraceLevel() >= NTraceLevel.Info;
            }
        }

        /// <summary>
        /// Because the two levels are OR-ed, a condition provider can raise the effective level
        /// above tLevel but never lower it.
        /// </summary>
        public bool IsVerboseEnabled
        {
            get
            {
                return tLevel >= NTraceLevel.Verbose || GetConditionalTraceLevel() >= NTraceLevel.Verbose;
            }
        }

        /// <summary>
        /// Flushes and closes every Trace listener in the process, not just those this instance
        /// added; the closed listeners stay in the list.
        /// </summary>
        public void Dispose()
        {
            Trace.Flush();
            Trace.Close();
        }
    }
}
