using System;
using System.Linq;

namespace LanriLin.Communication.Facp
{
	/// <summary>
	/// A ring buffer
	/// </summary>
	public class RingBuffer
	{
        System.Buffers.ArrayPool<byte> _pool = System.Buffers.ArrayPool<byte>.Shared;
		private byte[] _buffer;
		private int _bufferSize;
		private int _dataStart;
		private int _dataSize;
		private bool _writeBufferLocked;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="size">The size of the ring buffer in bytes</param>
		public RingBuffer(int size)
		{
			// Rent may return a larger array than requested. Capacity is the array's real length,
			// so the ring can hold more than size bytes.
			_buffer = _pool.Rent(size);
			_bufferSize = _buffer.Length;
		}

		/// <summary>
		/// Size of the data in the buffer
		/// </summary>
		public int DataSize { get { return _dataSize; } }

		/// <summary>
		/// Returns whether the write buffer is locked
		/// </summary>
		public bool WriteBufferLocked { get { return _writeBufferLocked; } }

		/// <summary>
		/// Clears the buffer
		/// </summary>
		public void Clear()
		{
			_dataStart = 0;
			_dataSize = 0;
			_writeBufferLocked = false;
		}

        public void CleanUp()
        {
            // After this the array belongs to the pool and must not be touched. It is returned
            // without clearing.
            _pool.Return(_buffer, false);
        }

		/// <summary>
		/// Returns the next segment of buffer that can be written to the ring buffer
		/// </summary>
		/// <returns>Bytes available for writing</returns>
		public Memory<byte> GetWriteBuffer()
		{
			if (_writeBufferLocked) { throw new InvalidOperationException(); }

			// For example, with size 16, start 10 and dataSize 8, next = 2. Since 2 < 10, length =
			// 16 - 8 = 8, covering indexes 2..9.
			int nextDataOffset = (_dataStart + _dataSize) % _bufferSize; // Offset into the buffer that the next byte of data should be written

			var length = 0;
			// When the free space wraps, only the part up to the array end is handed out, and the
			// rest is offered on the next call.
			if (nextDataOffset >= _dataStart && _dataSize < _bufferSize)
			{
				length = _bufferSize - nextDataOffset;
			}
			else
			{
				length = _bufferSize - _dataSize;
			}

			// Stays locked until ReleaseWriteBuffer, and a second GetWriteBuffer throws meanwhile.
			_writeBufferLocked = true;

			return _buffer.AsMemory(nextDataOffset, length);
		}

		/// <summary>
		/// Returns the bytes written into the write buffer
		/// </summary>
		/// <param name="bytesWritten">Number of bytes written</param>
		public void ReleaseWriteBuffer(int bytesWritten)
		{
			if (!_writeBufferLocked) { throw new InvalidOperationException(); }

			// bytesWritten must be no more than the length that was handed out.
			_dataSize += bytesWritten;
			_writeBufferLocked = false;
		}

		/// <summary>
		/// Copies requested number of bytes to a destination buffer and removes the data from the buffer
		/// </summary>
		/// <param name="buffer">Destination buffer</param>
		/// <param name="offset">offset into the destination buffer</param>
		/// <param name="size">size of data to move</param>
		public void ReadBytes(byte[] buffer, int offset, int size)
		{
			// Throws without removing anything when fewer than size bytes are buffered.
			if (_dataSize < size) { throw new InvalidOperationException(); }

			// A wrapped read takes two copies. For example, with size 16, start 14 and a 5-byte
			// read, 2 bytes come from 14..15 and 3 from 0..2.
			if (_dataStart + size > _bufferSize) // Buffer wraps around
			{
				var block0Size = _bufferSize - _dataStart;
				Buffer.BlockCopy(_buffer, _dataStart, buffer, offset, block0Size);
				var block1Size = size - block0Size;
				Buffer.BlockCopy(_buffer, 0, buffer, offset + block0Size, block1Size);
			}
			else
			{
				Buffer.BlockCopy(_buffer, _dataStart, buffer, offset, size);
			}

			MoveDataPointers(size);
		}

		/// <summary>
		/// Returns a Uint32 from the buffer
		/// </summary>
		/// <param name="offset">offset to read from</param>
		/// <returns>Uint32</returns>
		public uint PeekUInt32(int offset)
		{
			// Offset counts from the oldest byte, and nothing is removed.
			if (_dataSize < offset + sizeof(UInt32)) { throw new InvalidOperationException(); }
			return GetUInt32(offset);
		}

		private UInt32 GetUInt32(int offset)
		{
			// Assembles low byte first, taking each byte modulo the size so the value can straddle
			// the wrap.
			UInt32 res = _buffer[(_dataStart + offset) % _bufferSize];
			res += (UInt32)_buffer[(_dataStart + offset + 1) % _bufferSize] << 8;
			res += (UInt32)_buffer[(_dataStart + offset + 2) % _bufferSize] << 16;
			res += (UInt32)_buffer[(_dataStart + offset + 3) % _bufferSize] << 24;
			return res;
		}

		private void MoveDataPointers(int offset)
		{
			// _buffer.Length equals _bufferSize. The modulo keeps _dataStart inside the array.
			_dataStart = (_dataStart + offset) % _buffer.Length;
			_dataSize -= offset;
		}

		/// <summary>
		/// Returns the default string representation
		/// </summary>
		/// <returns>String representation of the object</returns>
		public override string ToString()
		{
			return base.ToString();
		}
	}
}
