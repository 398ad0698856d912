using System;

namespace Comm.Log
{
    /// <summary>
    /// The app's one log: every part writes its traces here. A line is written with its time and
    /// level (unless preText is false) to the error stream. logMqtt marks the lines meant for the
    /// cloud log too: MqttClient publishes them while the cloud log is on.
    /// </summary>
    public sealed class LogBroker
    {
        private static readonly Lazy<LogBroker> _instance = new Lazy<LogBroker>(() => new LogBroker());

        private readonly object _writeLock = new object();

        public static LogBroker Instance => _instance.Value;

        private LogBroker()
        {
        }

        public void TraceVerbose(string message, bool logMqtt = true, bool debug = false, bool newLine = true, bool preText = true)
            => Trace("VERBOSE", message, logMqtt, debug, newLine, preText);

        public void TraceDebug(string message, bool logMqtt = true, bool debug = false, bool newLine = true, bool preText = true)
            => Trace("DEBUG", message, logMqtt, debug, newLine, preText);

        public void TraceInfo(string message, bool logMqtt = true, bool debug = false, bool newLine = true, bool preText = true)
            => Trace("INFO", message, logMqtt, debug, newLine, preText);

        public void TraceWarning(string message, bool logMqtt = true, bool debug = false, bool newLine = true, bool preText = true)
            => Trace("WARNING", message, logMqtt, debug, newLine, preText);

        public void TraceError(string message, bool logMqtt = true, bool debug = false, bool newLine = true, bool preText = true)
            => Trace("ERROR", message, logMqtt, debug, newLine, preText);

        /// <summary>
        /// A debug line goes to the debugger's output only; the others go to the error stream.
        /// </summary>
        private void Trace(string level, string message, bool logMqtt, bool debug, bool newLine, bool preText)
        {
            var line = preText ? $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}" : message ?? "";
            if (newLine) line += Environment.NewLine;

            lock (_writeLock)
            {
                if (debug)
                    System.Diagnostics.Debug.Write(line);
                else
                    Console.Error.Write(line);
            }

            if (logMqtt && Mqtt.MqttClient.AppCloudLogEnabled)
                Mqtt.MqttClient.PublishAppLog(Mqtt.Topics.DataTopic, line);
        }
    }
}
