/*
 * Serializes integers, date-times and length-prefixed strings as little-endian bytes into an
 * ArrayList of boxed bytes. It reads them back from a byte array at a position passed by ref,
 * which each Read method moves past what it consumed. ToByteArr turns a filled list into a frame
 * with a 4-byte length prefix, so a message is built with the Write methods and then sent as the
 * ToByteArr result.
 */
using System;
using System.Collections;
using System.Text;
namespace ValteVanor
{

	public class ConnTools
	{
		/// <summary>
		/// Appends the four bytes lowest first; e.g. 0x12345678 adds 0x78, 0x56, 0x34, 0x12.
		/// </summary>
		public static void WriteInt32(int pi_oValue, ref ArrayList pi_oBuffer)
		{
			pi_oBuffer.Add((byte)((pi_oValue & 0x000000ff)));
			pi_oBuffer.Add((byte)((pi_oValue & 0x0000ff00) >> 8));
			pi_oBuffer.Add((byte)((pi_oValue & 0x00ff0000) >> 16));
			pi_oBuffer.Add((byte)((pi_oValue & 0xff000000) >> 24));
		}

		public static Int32 ReadInt32(ref byte[] pio_oBuffer, ref int pio_iStartPos)
		{
			// Rebuilds the value from four bytes, lowest first, then moves the position on by 4;
			// with fewer than four bytes left the indexing throws IndexOutOfRangeException.
			int iValue = (pio_oBuffer[pio_iStartPos] |
				pio_oBuffer[pio_iStartPos+1]<<8 |
				pio_oBuffer[pio_iStartPos+2]<<16 |
				pio_oBuffer[pio_iStartPos+3]<<24);
			pio_iStartPos += sizeof(Int32);
			return iValue;
		}
	
		public static UInt32 ReadUInt32(ref byte[] pio_oBuffer, ref int pio_iStartPos)
		{
			uint iValue = (uint)(pio_oBuffer[pio_iStartPos] |
				pio_oBuffer[pio_iStartPos+1]<<8 |
				pio_oBuffer[pio_iStartPos+2]<<16 |
				pio_oBuffer[pio_iStartPos+3]<<24);
			pio_iStartPos += sizeof(UInt32);
			return iValue;
		}

		public static void WriteInt16(Int16 pi_oValue, ref ArrayList pi_oBuffer)
		{
			pi_oBuffer.Add((byte)((pi_oValue & 0x00ff)));
			pi_oBuffer.Add((byte)((pi_oValue & 0xff00) >> 8));
		}

		public static Int16 ReadInt16(ref byte[] pio_oBuffer, ref int pio_iStartPos)
		{
			// The sign comes only from the final cast: bytes 0xFF 0xFF give 65535 here, which
			// becomes -1.
			int iValue = pio_oBuffer[pio_iStartPos] | pio_oBuffer[pio_iStartPos+1]<<8;
			pio_iStartPos += sizeof(Int16);
			return (Int16)iValue;
		}

		public static void WriteUint16(ushort pi_oValue, ref ArrayList pi_oBuffer)
		{
			pi_oBuffer.Add((byte)((pi_oValue & 0x00ff)));
			pi_oBuffer.Add((byte)((pi_oValue & 0xff00) >> 8));
		}

		public static UInt16 ReadUint16(ref byte[] pio_oBuffer, ref int pio_iStartPos)
		{
			uint iValue = (uint) (pio_oBuffer[pio_iStartPos] | pio_oBuffer[pio_iStartPos+1]<<8);
			pio_iStartPos += sizeof(UInt16);
			return (UInt16) iValue;
		}

		// Special case for WriteInt8 and ReadInt8

		public static Int16 ReadInt8(ref byte[] pio_oBuffer, ref int pio_iStartPos)
		{
			// The byte is returned unsigned in an Int16, so 0xFF reads as 255, not -1.
			int iValue = pio_oBuffer[pio_iStartPos];
			pio_iStartPos += sizeof(byte);
			return (Int16)iValue;
		}

		public static void WriteInt8(Int16 pi_oValue, ref ArrayList pi_oBuffer)
		{
			// Keeps only the low 8 bits, so 300 is written as 44.
			pi_oBuffer.Add((byte)((pi_oValue & 0xff)));
		}

		public static void WriteDateTime(Boolean po_fNullTime, DateTime po_oDateTime, ref ArrayList pi_oBuffer)
		{
			// Always writes seven bytes: a 2-byte year, then month and day made zero-based, then
			// hour, minute and second. A null time writes seven zero bytes, so a reader sees the
			// same layout either way.
			if (po_fNullTime)
			{
				WriteInt16(0, ref pi_oBuffer);
				WriteInt8(0, ref pi_oBuffer);
				WriteInt8(0, ref pi_oBuffer);
				WriteInt8(0, ref pi_oBuffer);
				WriteInt8(0, ref pi_oBuffer);
				WriteInt8(0, ref pi_oBuffer);
			}
			else
			{
				WriteInt16((Int16)po_oDateTime.Year, ref pi_oBuffer);
				WriteInt8((Int16)(po_oDateTime.Month - 1), ref pi_oBuffer);
				WriteInt8((Int16)(po_oDateTime.Day - 1), ref pi_oBuffer);
				WriteInt8((Int16)po_oDateTime.Hour, ref pi_oBuffer);
				WriteInt8((Int16)po_oDateTime.Minute, ref pi_oBuffer);
				WriteInt8((Int16)po_oDateTime.Second, ref pi_oBuffer);
			}
		}

		// functions for Serializing and reading 8-bit ASCII strings.

		public static void ReadASCIIData(ref byte[] pio_oBuff, ref int pio_iStartPos, out StringBuilder pi_sString)
		{
			ushort iLen  = ReadUint16(ref pio_oBuff, ref pio_iStartPos);
			pi_sString = new StringBuilder();
			// Setting Length pads the builder with null characters so the indexer below can fill
			// each slot.
			pi_sString.Length = iLen;
			for (int i=0; i<iLen; i++)
			{
				char cCharable = (char)pio_oBuff[pio_iStartPos];
				pio_iStartPos += sizeof(byte);
				pi_sString[i] = cCharable;
			}
		}

		public static void WriteASCIIData(String pi_sString, ref ArrayList pio_oBuff)
		{
			// The length is cast to ushort and each char to byte, so only the low 16 bits of the
			// length and the low 8 bits of each char are written.
			ushort iLen = (ushort) pi_sString.Length;
			WriteUint16(iLen, ref pio_oBuff);
			for (int i=0; i<iLen; i++)
			{
				pio_oBuff.Add((byte)(pi_sString[i]));
			}
		}

		// functions for Serializing and reading 16-bit UNC strings.

		public static void ReadUNCData(ref byte[] pio_oBuff, ref int pio_iStartPos, out StringBuilder pi_sString)
		{
			// Reads a 2-byte char count followed by two bytes per char, lowest first.
			ushort iLen = ReadUint16(ref pio_oBuff, ref pio_iStartPos);
			pi_sString = new StringBuilder();
			pi_sString.Length = iLen;
			for (int i=0; i<iLen; i++)
			{
				ushort wCharable = ReadUint16(ref pio_oBuff, ref pio_iStartPos);
				pi_sString[i] = Convert.ToChar(wCharable);
			}
		}

		public static void WriteUNCData(String pi_sString, ref ArrayList pio_oBuff)
		{
			ushort iLen = (ushort) pi_sString.Length;
			WriteUint16(iLen, ref pio_oBuff);
			for (int i=0; i<iLen; i++)
			{
				WriteUint16(pi_sString[i], ref pio_oBuff);
			}
		}

		public static Byte[] ToByteArr(ref ArrayList pi_oBuffer)
		{
			int iSize = pi_oBuffer.Count;
			// Frames the list as a little-endian byte count followed by the bytes; e.g. three
			// bytes b0 b1 b2 give 3,0,0,0,b0,b1,b2. Each element must be a boxed byte, or the
			// unboxing cast throws.
			Byte [] oBuff = new Byte[iSize + 4];
			oBuff[0] = (byte)((iSize & 0x000000ff));
			oBuff[1] = (byte)((iSize & 0x0000ff00) >> 8);
			oBuff[2] = (byte)((iSize & 0x00ff0000) >> 16);
			oBuff[3] = (byte)((iSize & 0xff000000) >> 24);
			for (int i=0; i<iSize; i++)
			{
				oBuff[i+4] = (byte) pi_oBuffer[i];
			}
			return oBuff;
		}
	}
}
