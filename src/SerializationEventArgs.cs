/*
 * Carries the formatter, stream and file name for one serialization step, plus an Error flag that
 * a handler can set to report failure back to whoever raised the event.
 */
using System;
using System.IO;
using System.Runtime.Serialization;


namespace VELVEMEX
{
	/// <summary>
	/// Summary description for SerializationEventArgs.
	/// </summary>
	public class SerializationEventArgs : EventArgs
	{
		#region Private Data Members
		private IFormatter formatter = null;
		private Stream stream = null;
		private string fileName = null;
		private bool errorFlag = false;
		#endregion
		#region Public Properties
		public SerializationEventArgs(IFormatter formatter,
			Stream stream,
			string fileName)
		{
			this.formatter=formatter;
			this.stream=stream;
			this.fileName=fileName;
			// Every new instance starts with no error; only the Error setter changes the flag
			// afterwards.
			errorFlag=false;
		}

		public bool Error
		{
			get { return errorFlag; }
			set { errorFlag = value; }
		}

		public IFormatter Formatter
		{
			get { return formatter; }
		}

		public Stream SerializationStream
		{
			get { return stream; }
		}

		public string FileName
		{
			get { return fileName; }
		}
		#endregion
	}
}
