/*
 * Wraps an existing Error together with the exception that caused it, keeping that error's id,
 * reason and format, and renders the exception chain as text. TryGetDetails chooses a minimized
 * rendering (messages only, nested under "Reason" labels) or a full one (id, message, source,
 * target site and stack trace, with nested levels in braces). Both renderings recurse through
 * TryBuildInnerDetails, which hands each cause to a callback wrapped in ReasonFormatting. The
 * result of TryGetDetails is false when the rendered text would only repeat the caption or the
 * reason.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

using Zenlelio.WELVIREL.Collections;
using Zenlelio.WELVIREL.Contracts;

#endregion

namespace Zenlelio.WELVIREL.Messaging
{
    /// <summary>
    /// Represents an <see cref="Error"/> caused by an exception.
    /// </summary>
    /// 
    internal class ExceptionError : Error
    {
        #region Private Types

        /// <summary>
        /// Carries one cause to render plus an optional position; the position is set only for
        /// children of an AggregateException, so callers can choose between "Reason N" and plain
        /// "Reason".
        /// </summary>
        private sealed class ReasonFormatting
        {
            #region Private Fields

            private readonly int? _Index;
            private readonly Exception _Reason;

            #endregion
            #region Construction

            public ReasonFormatting(Exception reason)
            {
                Contract.Requires<ArgumentNullException>(reason != null);

                _Index = null;
                _Reason = reason;
            }

            public ReasonFormatting(Exception reason, int index)
            {
                Contract.Requires<ArgumentNullException>(reason != null);
                // Positions are 1-based; TryBuildInnerDetails passes i + 1, so the first aggregate
                // child is numbered 1.
                Contract.Requires<ArgumentException>(index > 0);

                _Reason = reason;
                _Index = index;
            }

            #endregion

            #region Public Properties

            public Exception Reason
            {
                get { return _Reason; }
            }

            #endregion
            #region Public Methods

            /// <summary>
            /// Returns false with index 0 for an unnumbered cause.
            /// </summary>
            public bool TryGetIndex(out int index)
            {
                if (_Index.HasValue)
                {
                    index = _Index.Value;
                    return true;
                }

                index = 0;
                return false;
            }

            #endregion
        }

        #endregion
        #region Private Fields

        /// <summary>
        /// Never null once constructed, which lets TryGetException report success unconditionally.
        /// </summary>
        private readonly Exception _Exception;

        private const string ReasonString = "Reason";

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionError"/> class.
        /// </summary>
        /// <param name="error">
        /// The <see cref="Error"/> to wrap the specified exception with.
        /// </param>
        /// <param name="exception">
        /// The <see cref="Exception"/> to wrap.
        /// </param>

        public ExceptionError(Error error, Exception exception)
            : base((Guid)error.Id, error.Reason, error.Format)
        {
            // The exception must not be null.
            Contract.Requires<ArgumentNullException>(exception != null);
            _Exception = exception;
        }

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Gets the boxed exception that has caused this <see cref="ExceptionError"/>.
        /// </summary>
        /// <param name="exception">
        /// Receives the exception if it was successfully retieved.
        /// </param>
        /// <returns>
        /// true, if an exception is avaliable that has caused this
        /// <see cref="ExceptionError"/>, otherwise false.
        /// </returns>

        public override bool TryGetException(out Exception exception)
        {
            // Always true, because the constructor rejects a null exception.
            exception = _Exception;
            return true;
        }

        /// <summary>
        /// Gets details about this <see cref="Error"/> instance.
        /// </summary>
        /// <param name="minimized">
        /// Whether the details should be as less details as possible.
        /// </param>
        /// <param name="details">
        /// Receives the details if succesfully retrieved.
        /// </param>
        /// <returns>
        /// true, if details for this <see cref="Error"/> instance were
        /// successfully retrieved, otherwise false.
        /// </returns>

        public override bool TryGetDetails(bool minimized, out string details)
        {
            // Details are built first because both checks below compare against their start.
            details = minimized
                ? BuildDetailsMinimized(_Exception)
                : BuildDetails(Id, _Exception);

            // The caption is rendered with its parameter, e.g. caption "Failed {0}" with parameter
            // "load" gives "Failed load".
            var caption = string.Format(Format.Caption, Format.Parameter);
            // Any() skips the comparison for an empty caption or reason, since every string starts
            // with an empty string.
            var isCaption = caption.Any() && details.StartsWith(caption.Trim());
            var isReason = Reason.Any() && details.StartsWith(Reason.Trim());

            // When the details begin with the caption or the reason, false is returned so callers
            // do not show duplicated text; details are still assigned in that case.
            return !isCaption && !isReason;
        }

        #endregion

        #region Private Methods

        private static string BuildDetailsMinimized(Exception exception)
        {
            return BuildDetailsMinimized(new StringBuilder(), string.Empty, exception);
        }

        private static string BuildDetailsMinimized(StringBuilder builder, string indent, Exception exception)
        {
            // An aggregate's own message is left out; only its children appear.
            if (!(exception is AggregateException))
            {
                builder.AppendLine(exception.Message);
            }

            TryBuildInnerDetails(exception, reasonFormatting =>
            {
                builder.AppendLine();

                // For an aggregate with two children at top level this gives "Reason 1: A", a
                // blank line, then "Reason 2: B"; each deeper level adds two spaces of indent.
                builder.Append(indent + (reasonFormatting.TryGetIndex(out var index)
                    ? $"{ReasonString} {index}: "
                    : "Reason: "));

                BuildDetailsMinimized(builder, indent + "  ", reasonFormatting.Reason);
            });

            // Trim drops the leading blank line left when an aggregate contributes no message of
            // its own.
            return builder.ToString().Trim();
        }

        private static string BuildDetails(MessageId id, Exception exception)
        {
            var builder = new StringBuilder();

            // The id line is written only when the id's text is not blank.
            var idText = id.ToString();
            if (string.IsNullOrWhiteSpace(idText) == false)
            {
                builder.AppendLine("Id         : " + idText);
            }

            return BuildDetails(builder, string.Empty, exception);
        }

        /// <summary>
        /// Each nested cause is indented by one more tab and enclosed in braces.
        /// </summary>
        private static string BuildDetails(StringBuilder builder, string indent, Exception exception)
        {
            builder.AppendLine(indent + "Message    : " + exception.Message);

            if (TryGetSource(exception, out var source))
            {
                builder.AppendLine(indent + "Source     : " + source);
            }

            if (TryGetTargetSite(exception, out var targetSite))
            {
                builder.AppendLine(indent + "Target Site: " + targetSite);
            }

            if (TryGetStackTrace(exception, indent, out var stackTrace))
            {
                builder.AppendLine(indent + "Stack Trace: " + stackTrace);
            }

            TryBuildInnerDetails(exception, reasonFormatting =>
            {
                // Pad makes the label 11 characters, the width of "Message    ", so the colons
                // line up: "Reason 1" becomes "Reason 1   :".
                builder.AppendLine(indent + (reasonFormatting.TryGetIndex(out var index)
                    ? Pad($"{ReasonString} {index}") + ":"
                    : "Reason     :"));

                builder.AppendLine(indent + "{");
                BuildDetails(builder, indent + "\t", reasonFormatting.Reason);
                builder.AppendLine(indent + "}");
            });

            return builder.ToString().Trim();
        }

        private static bool TryBuildInnerDetails(Exception exception, Action<ExceptionError.ReasonFormatting> reasonFormatting)
        {
            // Aggregates are checked first because InnerException reports only an aggregate's
            // first child; when IsSingle is true, the code falls through and that one child is
            // rendered unnumbered.
            if (exception is AggregateException aggregate && aggregate.InnerExceptions.IsSingle() == false)
            {
                for (var i = 0; i < aggregate.InnerExceptions.Count; i++)
                {
                    reasonFormatting(new ReasonFormatting(aggregate.InnerExceptions[i], i + 1));
                }

                return true;
            }

            if (exception.InnerException != null)
            {
                reasonFormatting(new ReasonFormatting(exception.InnerException));
                return true;
            }

            // False means the callback was never called.
            return false;
        }

        private static bool TryGetSource(Exception exception, out string source)
        {
            source = exception.Source;
            return string.IsNullOrWhiteSpace(source) == false;
        }

        private static bool TryGetTargetSite(Exception exception, out string targetSite)
        {
            // The type test also rejects a null TargetSite.
            if (exception.TargetSite is MethodBase)
            {
                targetSite = exception.TargetSite.ToString();
                return string.IsNullOrWhiteSpace(targetSite) == false;
            }

            targetSite = string.Empty;
            return false;
        }

        private static bool TryGetStackTrace(Exception exception, string indent, out string stackTrace)
        {
            if (exception.StackTrace != null)
            {
                stackTrace = exception.StackTrace;
                // Each "\r\n" is followed by the current indent plus ten spaces, so later frames
                // stay indented inside nested blocks; other line endings are left unchanged.
                stackTrace = stackTrace.TrimStart(' ').Replace("\r\n", "\r\n" + indent + "          ");

                return string.IsNullOrWhiteSpace(stackTrace) == false;
            }

            stackTrace = string.Empty;
            return false;
        }

        private static string Pad(string input)
        {
            // Each run of digits is right-padded to four characters, e.g. "Reason 12" becomes
            // "Reason 12  ".
            return Regex.Replace(input, @"\d+", match => match.Value.PadRight(4));
        }

        #endregion
    }
}
