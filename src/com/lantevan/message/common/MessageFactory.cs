/*
 * Maps three Thrift message types to numeric indexes and converts them to and from bytes with the
 * Thrift compact protocol. serialize and create reverse each other for those types, and
 * MessageCracker depends on getIndex using the same numbers as its cases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;

namespace com.lantevan.message.common
{
	public class MessageFactory:FLConnector.ClientAPI.IGameMessageFactory
	{
		private Dictionary<String, short> indexDict=new Dictionary<String, short>();
		
		public MessageFactory()
		{
			add(1,"Lantevan.common.AssetBean");
			add(2,"Lantevan.common.AssetVersionInfo");
			add(3,"Lantevan.common.QuartzJob");
		}
		
		private void add(short index, string messageClass)
		{
			// Keys are full type names; registering the same name twice throws ArgumentException
			// from Dictionary.Add.
			indexDict.Add(messageClass,index);
		}
		
		public short getIndex(TBase msg)
		{
			// ToString on a Type gives the namespace-qualified name, so the registered strings
			// must match exactly; subclasses and unregistered types get -1.
			string className=msg.GetType().ToString();
			if(indexDict.ContainsKey(className))
			{
				return indexDict[className];
			}
			return -1;
		}
		
		public Byte[] serialize(TBase msg)
		{
			MemoryStream stream=new MemoryStream();
			TProtocol protocol=new TCompactProtocol(new TStreamTransport(stream,stream));
			msg.Write(protocol);
			return stream.ToArray();
		}

		public TBase create(Int32 index, Byte[] data)
		{
			TBase msg=null;
			MemoryStream stream=new MemoryStream(data);
			TProtocol protocol=new TCompactProtocol(new TStreamTransport(stream,stream));
			
			switch (index)
			{
			case 1:
				msg=new Lantevan.common.AssetBean();
				break;
			case 2:
				msg=new Lantevan.common.AssetVersionInfo();
				break;
			case 3:
				msg=new Lantevan.common.QuartzJob();
				break;
			// An unknown index returns null without reading any bytes from data.
			default:
				msg=null;
				break;
			}
			if (msg!=null)
			{
				// Read fills the new instance's fields from data in compact-protocol form, the
				// same form serialize writes.
				msg.Read(protocol);
			}			
			return msg;
		}
	}
}
