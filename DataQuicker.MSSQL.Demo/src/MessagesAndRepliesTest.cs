/*
 * Inserts a message and two replies in one committed transaction, then deletes the replies by
 * query and the message by key in a second transaction. In each phase, any exception rolls the
 * transaction back and is rethrown. The key read from the inserted message links the two phases.
 */
using NUnit.Framework;
using DataQuicker.Framework;

namespace DataQuicker.MSSQL.Demo {
    [TestFixture]
    public class MessagesAndRepliesTest {
        [SetUp]
        public void Initialize() {
            Configuration.Initialize();
        }

        [Test]
        public void InsertAndDelete() {
            Messages message=Messages.CreateInstance();
            message.Subject.Value="DataQuicker Released";
            message.Content.Value="DataQuicker version 0.91 has released.";
            message.Author.Value="Orlo";
            // Holds the generated MessageID, read as a string after the insert, for the delete
            // phase.
            string key=string.Empty;
            SqlProvider provider=new SqlProvider();
            Replies reply=null;
            provider.BeginTrans();
            try {
                provider.Insert(message);
                key=(string)message.MessageID;
                // Dispose the class Messages because it's not been used any more.
                message.Dispose();
                reply=Replies.CreateInstance();
                reply.Author.Value="Lucy";
                reply.Content.Value="It's very good, thank you very much.";
                // Each reply is linked to the inserted message through the Message property before
                // its own insert.
                reply.Message=message;
                provider.Insert(reply);
                // dispose the class Reply
                reply.Dispose();
                reply=Replies.CreateInstance();
                reply.Author.Value="Smith";
                reply.Content.Value="Good design.";
                reply.Message=message;
                provider.Insert(reply);
                reply.Dispose();
                provider.Commit();
            }
            catch {
                provider.Rollback();
                throw;
            }
            // Delete 
            provider.BeginTrans();
            try {
                reply=Replies.CreateInstance();
                // The condition on the linked MessageID makes DeleteByQuery remove the replies for
                // this key before the message itself is deleted.
                reply.Message.MessageID.SetCondition(key);
                provider.DeleteByQuery(reply);
                message=Messages.CreateInstance(key);
                provider.Delete(message);
                provider.Commit();
            }
            catch {
                provider.Rollback();
                throw;
            }
        }
    }
}
