/*
 * Maps one reply row to a persistent object with its own FString and FDateTime columns and an
 * owned Messages object joined through MessageRefID, with factories that build through
 * PersistenceBuilder.Instance.
 */
using System;
using DataQuicker.Framework;

namespace DataQuicker.Access.Demo
{
	/// <summary>
	/// Maps to the Replies table; each reply belongs to a message through MessageRefID.
	/// </summary>
	[Serializable, Provider("Access"), Entity("Replies")]
	public class Replies : TableMapping
	{
		private FString mReplyID = new FString();
		/// <summary>
		/// The associated message stays this one instance; assigning Message copies the given
		/// message's fields and Exist flag into it, and null leaves it as is.
		/// </summary>
		private Messages mMessage = new Messages();
		private FString mContent = new FString();
		private FString mAuthor = new FString();
		private FDateTime mCreateDate = new FDateTime();

		public Replies()
		{
		}

		[Field("ReplyID")]
		[PrimaryKey(PKType.Guid)]
		public FString ReplyID
		{
			get { return mReplyID; }
			set { mReplyID.Replace(value); }
		}

		[Association("MessageRefID")]
		public Messages Message
		{
			get { return mMessage; }
			set { mMessage.Replace(value); }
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
			get { return mCreateDate; }
			set { mCreateDate.Replace(value); }
		}

		public static Replies CreateInstance()
		{
			return PersistenceBuilder.Instance.CreateInstance(typeof(Replies)) as Replies;
		}

		public static Replies CreateInstance(string replyID)
		{
			// Like ReplyID, the key is a string, a Guid in text form.
			return PersistenceBuilder.Instance.CreateInstance(typeof(Replies), replyID) as Replies;
		}
	}
}
