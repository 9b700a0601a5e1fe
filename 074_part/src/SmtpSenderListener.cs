/*
 * Registers the "smtp" sender type with the SenderListener base and builds SmtpMessageSender
 * instances for it, initialized from the given string and protocol.
 */
using System.ComponentModel;
using System.Net;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Messaging;
using Qframework.Senders.Common.SendersConfiguration;
using Qframework.Senders.SMTP;

public sealed class SmtpSenderListener : SenderListener
{
	protected override string GetSenderType()
	{
		return "smtp";
	}

	protected override ISender CreateSender(string senderInitializationString, SecurityProtocolType securityProtocolType)
	{
		ISender daemonSmtp = new SmtpMessageSender();
		daemonSmtp.Initialize(senderInitializationString, securityProtocolType);
		// In renew-session mode the sender is returned initialized but not logged on, so
		// CanSendMessage reports false until LogOn is called.
		if (!base.RenewSessionMode)
		{
			daemonSmtp.LogOn();
		}
		return daemonSmtp;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			components?.Dispose();
		}
		base.Dispose(disposing);
	}

	private IContainer components;
}
