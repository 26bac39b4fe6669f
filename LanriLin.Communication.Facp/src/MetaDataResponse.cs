/*
 * Represents the reply to a metadata inquiry: a result code, the queried address and its metadata
 * elements. These are serialized as a 32-bit result, the address in its own layout, a 32-bit
 * element count and then each element. GetBinaryLength must size the buffer before ToBinary writes
 * into it, and both walk the fields in the same order as the reading constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp
{
	/// <summary>
	/// Meta data inquiry response
	/// </summary>
	public class MetaDataResponse
	{
		private Messages.MetaDataResult _result = Messages.MetaDataResult.Failed;
		private IDataElementAddress _address = null;
		/// <summary>
		/// The reading constructor adds to this list, while the public constructor replaces it with
		/// the caller's collection.
		/// </summary>
		private ICollection<IMetaDataElement> _elements = new List<IMetaDataElement>();

		public MetaDataResponse(Messages.MetaDataResult result, IDataElementAddress address, ICollection<IMetaDataElement> elements)
		{
			_result = result;
			_address = address;
			_elements = elements;
		}

		internal MetaDataResponse(byte[] buffer, ref int offset)
		{
			_result = (Messages.MetaDataResult)Helpers.ReadBytesUInt32(buffer, ref offset);
			_address = new DataElementAddress(buffer, ref offset);

			uint elementCount = Helpers.ReadBytesUInt32(buffer, ref offset);
			for (uint i = 0; i < elementCount; i++)
			{
				// Every element is given the response's address, because the element layout read
				// here carries no address of its own.
				_elements.Add(new MetaDataElement(buffer, ref offset, _address));
			}
		}

		internal Messages.MetaDataResult Result { get { return _result; } }

		internal IDataElementAddress Address { get { return _address; } }

		internal ReadOnlyCollection<IMetaDataElement> Elements
		{
			get { return new ReadOnlyCollection<IMetaDataElement>(new List<IMetaDataElement>(_elements)); }
		}

		internal static int GetBinaryLength(MetaDataResponse metaDataResponse)
		{
			if (metaDataResponse == null) { throw new ArgumentNullException("metaDataResponse"); }

			int length = 4; // result (enum)
			length += DataElementAddress.GetBinaryLength(metaDataResponse.Address);
			length += 4; // element count
			foreach (var element in metaDataResponse.Elements)
			{
				length += MetaDataElement.GetBinaryLength(element);
			}

			return length;
		}

		internal static void ToBinary(MetaDataResponse metaDataResponse, byte[] buffer, ref int offset)
		{
			Helpers.WriteBytes((UInt32)metaDataResponse.Result, buffer, ref offset);
			DataElementAddress.ToBinary(metaDataResponse.Address, buffer, ref offset);
			// The count comes from the same copied list that the loop below writes, so the two
			// agree.
			Helpers.WriteBytes((UInt32)metaDataResponse.Elements.Count, buffer, ref offset);
			foreach (var element in metaDataResponse.Elements)
			{
				MetaDataElement.ToBinary(element, buffer, ref offset);
			}
		}
	}
}
