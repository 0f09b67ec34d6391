using UnityEngine;
using System.Net;

namespace Packet
{
	public class ConvertIP 
	{
		public static uint IP4toUInt32( string strAddress ) 
		{
 			IPAddress ip = System.Net.IPAddress.Parse( strAddress );
			return ( uint )IPAddress.NetworkToHostOrder((int)ip.Address);
		}
		 
		public static string UInt32ToIP4( uint u32Address )
		{
			IPAddress ip = System.Net.IPAddress.Parse( u32Address.ToString() );
			return ip.ToString();
		}
	}
}
