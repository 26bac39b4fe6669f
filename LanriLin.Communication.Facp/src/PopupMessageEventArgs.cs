using System;

namespace LanriLin.Communication.Facp
{
	/// <summary>
	/// Popup message event arguments
	/// </summary>
	public class PopupMessageEventArgs : EventArgs
	{
		private uint _type = 0;
		private byte[] _data = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">User defined type of the message</param>
		/// <param name="data">Binary data</param>
		public PopupMessageEventArgs(uint type, byte[] data)
		{
			_type = type;
			// The array is stored by reference, so all handlers and the sender see any change made
			// to it.
			_data = data;
		}

		/// <summary>
		/// User defined type of the message
		/// </summary>
		public uint Type { get { return _type; } }

		/// <summary>
		/// Binary data
		/// </summary>
		public byte[] Data { get { return _data; } }
	}
}
