/*
 * Holds one static, mutable slot for an asymmetric key answer.
 */
using ClientServerCommon;

namespace ZenreVex
{
	public class NetData
	{
		public static AssymetricOpenedKeyAnswer KeyAnswer;
	}
}
