/*
 * Inserts a message and two replies linked to it in one committed transaction. In a second
 * transaction it deletes the replies by a query on the message ID, and then the message itself.
 * Each phase rolls back and rethrows on any exception, so a failure in either phase fails the
 * test. messageID carries the key from the first phase to the second.
 */
namespace DataQuicker.Access.Demo
{   
    using NUnit.Framework;
    using DataQuicker.Framework;

    [TestFixture]
    public class MessagesAndRepliesTest
    {
        [SetUp]
        public void Initialize()
        {
            Configuration.Initialize();
        }

        /// <summary>
        /// Test insert and delete. 
        /// </summary>
        [Test]
        public void InsertAndDelete()
        {
            Messages message = Messages.CreateInstance();
            message.Subject.Value = "DataQuicker Released";
            message.Content.Value = "DataQuicker version 0.91 has released.";
            message.Author.Value = "Cysanix";
            // Holds the key read after the insert, for the delete phase to find the rows.
            string messageID = string.Empty;
            JetProvider provider = new JetProvider();
            Replies reply = null;

            // Insert relations object aggregation.
            provider.BeginTrans();
            try
            {
                provider.Insert(message);
                // MessageID is read after Insert and cast to string.
                messageID = (string)message.MessageID;
                message.Dispose();

                reply = Replies.CreateInstance();
                reply.Author.Value = "Lucy";
                reply.Content.Value = "It's very good, thank you very much.";
                // Each reply is linked to the inserted message by assigning the message object to
                // reply.Message before Insert.
                reply.Message = message;
                provider.Insert(reply);
                reply.Dispose();

                reply = Replies.CreateInstance();                
                reply.Author.Value = "Smith";
                reply.Content.Value = "Good design.";
                reply.Message = message;
                provider.Insert(reply);
                reply.Dispose();
                // Commit comes only after all three inserts succeed.
                provider.Commit();
            }
            catch 
            {
                // Any exception fails the test after the rollback, before the delete step.
                provider.Rollback();
                // throw rethrows the caught exception after the rollback.
                throw;
            }
            
            // Delete relations objects.
            provider.BeginTrans();
            try
            {
                reply = Replies.CreateInstance();
                // The condition is set on the related message's ID, so DeleteByQuery removes every
                // reply with that message ID.
                reply.Message.MessageID.SetCondition(messageID);
                provider.DeleteByQuery(reply);
                // After the replies are removed, the message is loaded by its key and deleted.
                message = Messages.CreateInstance(messageID);
                provider.Delete(message);
                // Both deletes are committed together.
                provider.Commit();
            }
            catch
            {
                // Rolls back the replies' deletion too if deleting the message fails.
                provider.Rollback();
                throw;
            }
        }
    }
}
