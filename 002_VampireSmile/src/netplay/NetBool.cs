/*
 * Packs eight flags into one byte for network packets and unpacks them again. Write builds the
 * byte from val, and Read fills val from it, so both peers must use the same order of flags.
 */
using Microsoft.Xna.Framework.Net;
using IxdaRo;

namespace IxdaRo.netplay
{
	internal class NetBool
	{
		private const byte ONE = 1;

		private const byte ZERO = 0;

		public bool[] val;

		/// <summary>
		/// place[i] is 2 to the power i, the bit mask for val[i]. Its eight entries limit val to at
		/// most eight flags; any more would index past this array.
		/// </summary>
		private byte[] place = new byte[8] { 1, 2, 4, 8, 16, 32, 64, 128 };

		public NetBool()
		{
			val = new bool[8];
			place = new byte[8] { 1, 2, 4, 8, 16, 32, 64, 128 };
		}

		public void Write(PacketWriter writer)
		{
			byte b = 0;
			for (int i = 0; i < val.Length; i++)
			{
				// The masks are distinct bits, so adding them never carries. For example, val[0]
				// and val[2] true give 1 + 4 = 5, and all true give 255.
				b += boolToByte(val[i], i);
			}
			writer.Write(b);
		}

		public void Read(PacketReader reader)
		{
			byte b = reader.ReadByte();
			for (int i = 0; i < val.Length; i++)
			{
				val[i] = byteToBool(b, i);
			}
		}

		private bool byteToBool(byte val, int p)
		{
			int bit = val & place[p];
			return bit > 0;
		}

		private byte boolToByte(bool val, int p)
		{
			byte b = (byte)(val ? 1 : 0);
			return (byte)(b * place[p]);
		}
	}
}
