/*
 * Routes decoded Thrift messages to typed handlers. dispatch asks the message factory for the
 * message's index, casts the message to the matching type and calls that onMessage overload, which
 * does nothing unless a subclass overrides it.
 */
using System;
using Thrift.Protocol;

namespace com.lantevan.message.common
{
	public class MessageCracker:FLConnector.ClientAPI.IGameMessageCracker
	{
		FLConnector.ClientAPI.IGameMessageFactory msgFactory;
		public MessageCracker(FLConnector.ClientAPI.IGameMessageFactory factory)
		{
			msgFactory=factory;
		}
		
		public void dispatch(TBase msg,object obj)
		{
			Int32 messageIndex=msgFactory.getIndex(msg);
			switch(messageIndex)
			{
			case 1:
			{
				// The cast assumes the factory maps index 1 to AssetBean; a factory with different
				// numbering makes this throw InvalidCastException.
				Lantevan.common.AssetBean realMsg=(Lantevan.common.AssetBean)msg;
				onMessage(realMsg,obj);
				break;
			}
			case 2:
			{
				Lantevan.common.AssetVersionInfo realMsg=(Lantevan.common.AssetVersionInfo)msg;
				onMessage(realMsg,obj);
				break;
			}
			case 3:
			{
				Lantevan.common.QuartzJob realMsg=(Lantevan.common.QuartzJob)msg;
				onMessage(realMsg,obj);
				break;
			}
			// Any other index, such as the -1 MessageFactory returns for unregistered types, drops
			// the message silently.
			default:
				break;
			}	
		}
		
		public virtual void onMessage(Lantevan.common.AssetBean msg,object obj)
		{
		}


		public virtual void onMessage(Lantevan.common.AssetVersionInfo msg,object obj)
		{
		}


		public virtual void onMessage(Lantevan.common.QuartzJob msg,object obj)
		{
		}
	}
}
