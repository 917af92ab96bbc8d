// Stand-in for the maker's framework (Garretor.Logging): a logger factory whose loggers write each
// message (time, level, category, message, exception) to standard error.
using Microsoft.Extensions.Logging;
using System;

namespace Garretor.Logging
{
    public class LoggerFactory : ILoggerFactory
    {
        public static LoggerFactory Instance { get; } = new LoggerFactory();

        public ILogger CreateLogger(string categoryName)
        {
            return new StandardErrorLogger(categoryName);
        }

        public void AddProvider(ILoggerProvider provider)
        {
            throw new NotSupportedException("The stand-in logger factory writes to standard error only.");
        }

        public void Dispose()
        {
        }

        private class StandardErrorLogger : ILogger
        {
            private readonly string _category;

            public StandardErrorLogger(string category)
            {
                _category = category;
            }

            public IDisposable BeginScope<TState>(TState state)
            {
                return null;
            }

            public bool IsEnabled(LogLevel logLevel)
            {
                return logLevel != LogLevel.None;
            }

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                if (!IsEnabled(logLevel))
                {
                    return;
                }
                string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{logLevel}] {_category}: {formatter(state, exception)}";
                if (exception != null)
                {
                    line += Environment.NewLine + exception;
                }
                Console.Error.WriteLine(line);
            }
        }
    }
}
