/*
 * Scans an XML string forward, one tag per Read call, with idx only ever advancing. Each call sets
 * tagName from the next '<...>' pair and strips the '/' from closing tags. For opening tags it
 * sets content to the trimmed text up to the next '<'.
 */
using UnityEngine;

public class TinyXmlReader {
	public bool isOpeningTag;
	public string tagName = string.Empty;
	public string content = string.Empty;
	
	private string xmlString = string.Empty;
	private int idx;
	
	public TinyXmlReader(string newXmlString) {
		xmlString = newXmlString;
	}
	
	public bool Read() {
		idx = xmlString.IndexOf("<", idx);
		if (idx == -1) {
			return false;
		}
		idx ++;
		
		int closeIdx = xmlString.IndexOf(">", idx);
		if (closeIdx == -1) {
			return false;
		}
		tagName = xmlString.Substring(idx, closeIdx - idx);
		idx = closeIdx;
		
		if (tagName.StartsWith("/")) {
			isOpeningTag = false;
			tagName = tagName.Remove(0, 1);
		} else {
			isOpeningTag = true;
		}
		
		if (isOpeningTag) {
			int nextIdx = xmlString.IndexOf("<", idx);
			if (nextIdx == -1) {
				return false;
			}
			content = xmlString.Substring(idx + 1, nextIdx - idx - 1);
			content = content.Trim();
		}
		
		return true;
	}
	
	/// <useword> 필수가 아님 사용하려면 자신을 세팅 </useword>
	public bool Read(string endingTag) {
		bool bResult = Read();
		
		// Returns false at the closing tag named endingTag, so a read loop stops there.
		if (this.tagName == endingTag && !this.isOpeningTag) {
			bResult = false;
		}
		return bResult;
	}
}
