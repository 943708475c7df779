/*
 * Carries event data for a response: the path, the response object, the bytes first produced, and
 * a settable replacement output that handlers may fill in.
 */
using System;

using ThinServer.Net;

namespace ThinServer
{
	public class RespondEventArgs : EventArgs
	{
		private string _path;
		private HttpThinResponse _response;
		private byte[] _originalOutput;
		private byte[] _output;

		public string Path
		{
			get { return _path; }
		}

		public HttpThinResponse Response
		{
			get { return _response; }
		}

		/// <summary>
		/// Returns what was actually responded (before any modification).
		/// </summary>
		public byte[] OriginalOutput
		{
			get { return _originalOutput; }
		}

		/// <summary>
		/// Returns what was responded.
		/// </summary>
		public byte[] Output
		{
			get { return _output; }
			set { _output = value; }
		}

		internal RespondEventArgs(string path, HttpThinResponse response, byte[] originalOutput)
		{
			_path = path;
			_response = response;
			_originalOutput = originalOutput;
			// Output starts null rather than as a copy of OriginalOutput, so it stays null unless
			// a handler assigns it.
			_output = null;
		}
	}
}
