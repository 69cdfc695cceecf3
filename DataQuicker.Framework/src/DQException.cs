#region Using
using System;
using System.IO;
using System.Xml;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// The exception thrown by DataQuicker; its message is looked up by code in the exception file
    /// (<see cref="Configuration.ExceptionFileName"/>) in the current <see cref="Configuration.Language"/>.
    /// </summary>
    [Serializable]
    public class DQException : ApplicationException
    {
        #region Private Members

        // The code of the exception message in the exception file.
        private string mCode = "";
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs with the code of the message.
        /// </summary>
        /// <param name="code">The code of the message in the exception file.</param>
        public DQException(string code) : base(GetMessage(code, null))
        {
            mCode = code;
        }

        /// <summary>
        /// Constructs with the code of the message and the exception that causes this one.
        /// </summary>
        /// <param name="code">The code of the message in the exception file.</param>
        /// <param name="innerException">The cause.</param>
        public DQException(string code, Exception innerException) : base(GetMessage(code, null), innerException)
        {
            mCode = code;
        }

        /// <summary>
        /// Constructs with the code of the message and the arguments filled into it.
        /// </summary>
        /// <param name="code">The code of the message in the exception file.</param>
        /// <param name="args">The arguments of the message.</param>
        public DQException(string code, params string[] args) : base(GetMessage(code, args))
        {
            mCode = code;
        }

        /// <summary>
        /// Constructs with a ready message that is not looked up.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="isMessage">Marks the first argument as the message itself.</param>
        public DQException(string message, bool isMessage) : base(message)
        {
        }
        #endregion

        /// <summary>
        /// Retrieves the code of the message, empty for a ready message.
        /// </summary>
        public string Code
        {
            get { return mCode; }
        }

        /// <summary>
        /// Looks the message of a code up in the exception file, in the current language.
        /// </summary>
        /// <param name="code">The code of the message.</param>
        /// <param name="args">The arguments of the message.</param>
        /// <returns>The message; the code itself when the file or the code is missing.</returns>
        private static string GetMessage(string code, string[] args)
        {
            string message = null;
            string fileName = Configuration.ExceptionFileName;
            if(!Kit.IsEmpty(fileName) && File.Exists(fileName))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlNode node = doc.SelectSingleNode(string.Format(
                    "/Exceptions/Exception[@Code='{0}']/Message[@Language='{1}']", code, Configuration.Language));
                if(node != null)
                {
                    message = node.InnerText;
                }
            }
            if(message == null)
            {
                message = "DataQuicker exception " + code + ((args == null || args.Length == 0) ? "" : ": {0}");
            }
            return (args == null || args.Length == 0) ? message : string.Format(message, args);
        }
    }
}
