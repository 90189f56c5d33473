/*
 * Wraps a log4net logger, fetched once for the type given to the constructor, and forwards error,
 * info and debug messages to it.
 */
using System;
using log4net;

namespace Jalrovik.CSharp.Common.Services
{
    public class LoggerService
    {
        private ILog log { get; set; }

        public LoggerService(Type type)
        {
            log = LogManager.GetLogger(type);
        }

        public void Error(Object msg)
        {
            log.Error(msg);
        }

        public void Error(Object msg, Exception ex)
        {            
            log.Error(msg, ex);
        }

        public void Error(Exception ex)
        {
            // The exception's Message becomes the log text, so ex must not be null.
            log.Error(ex.Message, ex);
        }

        public void Info(Object msg)
        {
            log.Info(msg);
        }

        public void Debug(Object msg)
        {
            log.Debug(msg);
        }
    }
}
