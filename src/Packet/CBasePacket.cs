/*
 * Holds a response's result flag and error code and writes them into a JSON object as RESULT and
 * ERRORCODE. The virtual string overload builds that object and returns it encrypted by
 * CryptorEngine as Base64 text.
 */
using UnityEngine;
using System.Net.Json;

namespace Packet
{
	public class CBasePacket
	{
		public bool m_bResponeResult;
		public eErrorCode m_ResponeErrorCode;
		
		public	CBasePacket()
		{
			// Defaults to failure with the invalid error code until a caller sets them.
			m_bResponeResult = false;
			m_ResponeErrorCode = eErrorCode.eErrorCode_Invalid;
		}
		
		public	CBasePacket( bool bResponeResult, eErrorCode errorCode )
		{
			m_bResponeResult = bResponeResult;
			m_ResponeErrorCode = errorCode;
		}
		
		public	void MakeResponseMsg( ref JsonObjectCollection jsonObj )
		{
			jsonObj.Add(new JsonBooleanValue("RESULT", m_bResponeResult));
			jsonObj.Add(new JsonNumericValue("ERRORCODE", (int)m_ResponeErrorCode));
		}
		
		public	virtual string MakeResponseMsg()
		{
			JsonObjectCollection resultPacket = new JsonObjectCollection();
			MakeResponseMsg(ref resultPacket);
			
			
			return Encription.CryptorEngine.Encrypt(resultPacket.ToString(), true);
		}
	}
}
