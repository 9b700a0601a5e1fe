/*
 * Adapts an SmtpSender to the ISender contract. Initialize parses a JSON configuration and stores
 * the security protocol, LogOn builds the SmtpSender from them, SendMessage forwards messages to
 * it, and LogOff or Dispose release it. The sender field is the state every method checks, so
 * calls must run Initialize, then LogOn, before SendMessage succeeds.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Threading;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Messaging;
using Qframework.Senders.Common.SendersConfiguration;
using Qframework.Senders.SMTP;

public sealed class SmtpMessageSender : ISender, IDisposable
{
	public TimeSpan TimeOut
	{
		get
		{
			return timeOut;
		}
		set
		{
			timeOut = value;
		}
	}

	public void Initialize(string senderInitializationString, SecurityProtocolType securityProtocolType)
	{
		// Once logged on, a repeated Initialize is ignored, so the configuration and protocol stay
		// fixed until LogOff.
		if (sender != null)
		{
			return;
		}
		sender_securityProtocolType = securityProtocolType;
		if (string.IsNullOrEmpty(senderInitializationString))
		{
			throw new TechnicalException(ResourceStrings.ResourceManager.GetString("SenderNotInitialized", Thread.CurrentThread.CurrentCulture));
		}
		try
		{
			configuration = GlobalizationHelper.ParseJson<SMTPConfiguration>(senderInitializationString);
		}
		catch (Exception exception)
		{
			throw new TechnicalException(ResourceStrings.ResourceManager.GetString("SenderNotInitialized", Thread.CurrentThread.CurrentCulture), exception);
		}
	}

	public void LogOn()
	{
		if (sender != null)
		{
			return;
		}
		sender = new SmtpSender(configuration, sender_securityProtocolType);
	}

	public void LogOff()
	{
		if (sender != null)
		{
			((Qframework.Senders.Common.Sender)sender).Dispose();
		}
		else
		{
			return;
		}
		// Clearing the field lets a later LogOn build a fresh SmtpSender and makes CanSendMessage
		// report false.
		sender = null;
	}

	public bool CanSendMessage(NotificationMessage message)
	{
		// Ignores the message; readiness depends only on whether LogOn has run.
		return sender != null;
	}

	public void SendMessage(NotificationMessage message)
	{
		if (sender != null)
		{
			try
			{
				((Qframework.Senders.Common.Sender)sender).SendMessage(message);
			}
			catch (Exception exception)
			{
				// Recipient and address-format failures become MessageCannotBeDeliveredException;
				// every other send failure becomes TechnicalException.
				if (exception is SmtpFailedRecipientException || exception is SmtpFailedRecipientsException || exception is FormatException)
				{
					throw new MessageCannotBeDeliveredException(ResourceStrings.ResourceManager.GetString("WrongInformationOfAddress"), exception);
				}
				throw new TechnicalException(ResourceStrings.ResourceManager.GetString("MessageCannotBeSent", Thread.CurrentThread.CurrentCulture), exception);
			}
		}
		else
		{
			throw new SenderNotInitializedException();
		}
	}

	public void Dispose()
	{
		LogOff();
		// After Dispose, a new LogOn needs another Initialize first, because the configuration is
		// gone.
		configuration = null;
	}

	public string SendMessageWithResponse(NotificationMessage message)
	{
		throw new NotSupportedException();
	}

	private SMTPConfiguration configuration;

	private SmtpSender sender;

	private TimeSpan timeOut;

	private SecurityProtocolType sender_securityProtocolType;
}
