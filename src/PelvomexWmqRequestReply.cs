/*
 * Sends a message to a WebSphere MQ queue through IBM XMS and blocks until the matching reply
 * arrives on a reply queue. The constructor resolves the reply destination once and sets
 * persistent delivery. Each public text or bytes request locks the shared lock object, builds the
 * message on the shared session and passes it to a typed helper. That helper hands it to
 * RequestReplyMQ and converts the reply back to a string or byte array. RequestReplyMQ uses the
 * inherited session, destination, producer and consumer fields, and disposes the whole object on
 * any error.
 */
using System;
using TalneNo.Base;
using TalneNo.Metadata;
using TalneNo.Exceptions;
using IBM.XMS;

namespace TalneNo
{
  /// <summary>
  /// Inherited members such as session, dest, prod, cons, connInfo and lockObj are shared by every
  /// request on this instance.
  /// </summary>
  public class PelvomexWmqRequestReply : PelvomexBaseWmq, IPelvomexWmqRequestReply
  {
    /// <summary>
    /// Set as JMSReplyTo on every request and used as the source of the reply consumer; disposed
    /// and nulled when an XMS error occurs during a request.
    /// </summary>
    IDestination 										theReplyDest;
    /// <summary>
    /// 5 * 60 * 1000 = 300000 ms, applied only when TimeToLive is 0.
    /// </summary>
    const long      								DEFAULT_TIME_TO_LIVE = 5 * 60 * 1000;  // 5 min
    
    // -------------------------------------------------------------------------
    // Constructor. If constructor fails the object is disposed before rethrowing
    // -------------------------------------------------------------------------
    public PelvomexWmqRequestReply(IPelvomexWmqConnectionInfo ConnectionInfo, bool Transacted) : base(ConnectionInfo, Transacted)
    {
      // If construction fails, any already created reply destination and the object itself are
      // disposed, so no half-built instance keeps MQ resources.
      try
      {
        theReplyDest = GetReplyDestination();
        this.DeliveryMode = DeliveryMode.Persistent;
      }
      catch (XMSException e)
      {
        if (theReplyDest != null) theReplyDest.Dispose();
        Dispose();
        String strErrorMsg = e.Message;
        // For example, message "X" with linked message "Y" becomes "X LinkedException: Y".
        if (e.LinkedException != null) strErrorMsg += " LinkedException: " + e.LinkedException.Message;
        
        throw new Exception(strErrorMsg, e);
      }
      catch (Exception e)
      {
        if (theReplyDest != null) theReplyDest.Dispose();
        Dispose();
        throw e;
      }
	}

    // -------------------------------------------------------------------------
    // Constructor with explicit connection parameters
    // -------------------------------------------------------------------------
    public PelvomexWmqRequestReply(
      string Host, 
      int Port,
      string QueueManager,
      string DestQueue,
      string ReplyToQueue,
      string Channel,
      long TimeOut,
      bool Transacted) : this(new PelvomexWmqConnectionInfo(Host, QueueManager, Channel, Port, DestQueue,
                                                      ReplyToQueue, TimeOut), Transacted)
	{}

    // -------------------------------------------------------------------------
    // Request text message
    // -------------------------------------------------------------------------
    public string RequestTextMessage(String Message)
    {
      // The lock keeps concurrent callers from sharing the session and the prod and cons fields at
      // the same time.
      lock (this.lockObj)
		    return this.RequestTextMessage(session.CreateTextMessage(Message));  // Create standard textmessage
    }
    
    // -------------------------------------------------------------------------
    // Request text message (this version exists for backward competability. Use
    // RequestTextMessage, because this method name will be deprecated in future)
    // -------------------------------------------------------------------------
    [Obsolete("You should use public string RequestTextMessage(string Message) instead")]
    public string Request(String Message)
    {
      return RequestTextMessage(Message);
    }
    
    // -------------------------------------------------------------------------
    // Request text message with PELVOMEX metadata
    // -------------------------------------------------------------------------
    public string RequestTextMessage(String Message, IPelvomexHeaderMetadata Metadata)
    {
      lock (this.lockObj)
      {
        // The caller's metadata object is changed in place to the request-reply pattern before the
        // message is prepared.
        Metadata.MsgExchangePattern = PelvomexMessageExchangePatterns.REQUEST_REPLY;
        return this.RequestTextMessage(GetPelvomexPreparedMessage(session.CreateTextMessage(Message), Metadata));  // Create PELVOMEX prepared textmessage
      }
    }

    // -------------------------------------------------------------------------
    // Request text message with PELVOMEX metadata (this version exists for backward 
    // competability. Use RequestTextMessage, because this method name will be 
    // deprecated in future)
    // -------------------------------------------------------------------------
    [Obsolete("You should use public string RequestTextMessage(string Message, IPelvomexHeaderMetadata Metadata) instead")]
    public string Request(String Message, IPelvomexHeaderMetadata Metadata)
    {
      return RequestTextMessage(Message, Metadata);
    }
    
    // -------------------------------------------------------------------------
    // Request text message (base)
    // -------------------------------------------------------------------------
    private string RequestTextMessage(IMessage Message)
    {
      IMessage ReplyMsg = RequestReplyMQ(Message);
      
      // A reply that is not a text message yields null; a missing reply never reaches here because
      // RequestReplyMQ throws on timeout.
      if (ReplyMsg != null && ReplyMsg is ITextMessage)
        return ((ITextMessage)ReplyMsg).Text;
	
      return null;
    }


    // -------------------------------------------------------------------------
    // Request byte message
    // -------------------------------------------------------------------------
    public byte[] RequestByteMessage(Byte[] Message)
    {
      lock (this.lockObj)
      {
        // The payload is written after creation; an empty array sends an empty body.
        IMessage ReqMessage = session.CreateBytesMessage();
        ((IBytesMessage)ReqMessage).WriteBytes(Message);
      
        return RequestByteMessage(ReqMessage);
      }
    }
    
    // -------------------------------------------------------------------------
    // Request byte message with PELVOMEX metadata
    // -------------------------------------------------------------------------
    public byte[] RequestByteMessage(Byte[] Message, IPelvomexHeaderMetadata Metadata)
    {
      lock (this.lockObj)
		  {
		    Metadata.MsgExchangePattern = PelvomexMessageExchangePatterns.REQUEST_REPLY;
		    // Metadata is applied to the empty bytes message before the payload is written.
		    IMessage ReqMessage = GetPelvomexPreparedMessage(session.CreateBytesMessage(), Metadata);
		    ((IBytesMessage)ReqMessage).WriteBytes(Message);
    		
		    return RequestByteMessage(ReqMessage);
		  }
    }
      
    // -------------------------------------------------------------------------
    // Get reply destination
    // -------------------------------------------------------------------------
    private IDestination GetReplyDestination()
    {
      // Builds the reply destination from the queue manager and reply queue names in the
      // connection info.
      lock (this.lockObj)
        return CreateDestination(session, connInfo.QueueManagerName, connInfo.ReplyToQueueName);
    }

    // -------------------------------------------------------------------------
    // Request byte message (the base)
    // -------------------------------------------------------------------------
    private byte[] RequestByteMessage(IMessage Message)
    {
      IMessage ReplyMsg = RequestReplyMQ(Message);
      
      if (ReplyMsg != null && ReplyMsg is IBytesMessage)
      {
        // The buffer is sized from BodyLength so that ReadBytes fills it exactly; a zero-length
        // body returns an empty array.
        Byte[] reply = new Byte[((IBytesMessage)ReplyMsg).BodyLength];
        ((IBytesMessage)ReplyMsg).ReadBytes(reply);
        return reply;
      }
	
      return null;
    }
    
    // -------------------------------------------------------------------------
    // Reply on request
    // -------------------------------------------------------------------------
    private IMessage RequestReplyMQ(IMessage Message)
    {
      // Holds the expiry actually used for this send.
      long 		myTimeToLive = 0;


      try
      {
        // A producer is created for each request and closed in the finally block.
        prod = GetProducer(session, dest);

        // Set the location to reply to
        Message.JMSReplyTo = theReplyDest;
        
        // A TimeToLive of 0 falls back to the 300000 ms default; any other value is used
        // unchanged.
        if (TimeToLive == 0)
          myTimeToLive = DEFAULT_TIME_TO_LIVE;
        else myTimeToLive = TimeToLive;
        
        prod.Send(Message, DeliveryMode, Priority, myTimeToLive);

        // JMSMessageID is only assigned by Send, so the selector must be built afterward. The
        // replier is expected to copy that ID into the reply's correlation ID; an ID of ID:1 gives
        // JMSCorrelationID = 'ID:1'.
        String CorrelationSelector = "JMSCorrelationID = '" + Message.JMSMessageID + "'";

        // The commit must come before the receive. In a transacted session the request is not
        // released to the queue until commit, so receiving first would wait for a reply to an
        // unsent request.
        Commit();

        // The consumer only matches the reply to this request, so other replies on the shared
        // queue stay there.
        cons = GetConsumer(session, theReplyDest, CorrelationSelector);

        // Receive the response
        IMessage ReplyMsg = cons.Receive(connInfo.TimeOut);
       
        // Committing after a successful receive removes the reply from the queue in transacted
        // mode.
        if (ReplyMsg != null)
          Commit();
        else
        {
          // On a timeout the receive work is rolled back and a PelvomexTimeoutException is thrown.
          // The request was already committed, so it stays sent.
          Rollback();
          throw new PelvomexTimeoutException("Could not receive any reply message due to timeout (timeout is set to " + 
                                        connInfo.TimeOut + " ms)");
        }
  	
        return ReplyMsg;
      }
      catch (XMSException e)
      {
        String strErrorMsg = e.Message;
        if (e.LinkedException != null) strErrorMsg += " LinkedException: " + e.LinkedException.Message;
	
        // The error is logged here because the instance is disposed before the wrapped exception
        // is rethrown.
        this.LogText("Exception in private IMessage RequestReplyMQ(IMessage Message)");
        this.LogText(strErrorMsg);
        if (theReplyDest != null) 
      	{
      	  theReplyDest.Dispose();
      	  theReplyDest = null;
      	}
        // After any failure the instance is disposed and cannot be reused, so callers must create
        // a new one.
        Dispose();

        throw new Exception(strErrorMsg, e);
      }
      catch (Exception e)
      {
        if (theReplyDest != null) theReplyDest.Dispose();
        Dispose();
        throw e;
      }
      finally
      {
        // This runs on success, timeout and error alike. Closing and nulling prod and cons means
        // the next request creates fresh ones.
        if (prod != null)
        {
          prod.Close();
          prod.Dispose();
    	  prod = null;
    	}
        if (cons != null)
        {
          cons.Close();
          cons.Dispose();
    	  cons = null;
    	}
      }
    }
  }
}
