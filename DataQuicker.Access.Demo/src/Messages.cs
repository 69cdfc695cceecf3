/*
 * Maps one message row to a persistent object with four FString columns and an FDateTime creation
 * date, each filled in place by its setter, and with factories that build through
 * PersistenceBuilder.Instance.
 */
using System;
using DataQuicker.Framework;

namespace DataQuicker.Access.Demo
{
	/// <summary>
	/// Maps to the Messages table, the parent of Replies; the key MessageID is a new Guid on insert.
	/// </summary>
	[Serializable, Provider("Access"), Entity("Messages")]
	public class Messages : TableMapping
	{
		private FString mMessageID = new FString();
		private FString mSubject = new FString();
		private FString mContent = new FString();
		private FString mAuthor = new FString();
		private FDateTime mCreateDate = new FDateTime();

		/// <summary>
		/// An object made with new is built on first use of its mapping, through
		/// EntityMapping.Entry.
		/// </summary>
		public Messages()
		{
		}

		[Field("MessageID")]
		[PrimaryKey(PKType.Guid)]
		public FString MessageID
		{
			get { return mMessageID; }
			set { mMessageID.Replace(value); }
		}

		[Field("Subject")]
		public FString Subject
		{
			get { return mSubject; }
			set { mSubject.Replace(value); }
		}

		[Field("Content")]
		public FString Content
		{
			get { return mContent; }
			set { mContent.Replace(value); }
		}

		[Field("Author")]
		public FString Author
		{
			get { return mAuthor; }
			set { mAuthor.Replace(value); }
		}

		[Field("CreateDate")]
		public FDateTime CreateDate
		{
			// Reads back as DateTime.MinValue while NULL; a string set here is parsed with the
			// invariant culture.
			get { return mCreateDate; }
			set { mCreateDate.Replace(value); }
		}

		public static Messages CreateInstance()
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(Messages)) as Messages;
		}

		public static Messages CreateInstance(string messageID)
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(Messages), messageID) as Messages;
		}
	}
}
