CREATE TABLE [Messages] ([MessageID] nvarchar(36) NOT NULL PRIMARY KEY, [Subject] nvarchar(100) NULL, [Content] ntext NULL, [Author] nvarchar(50) NULL, [CreateDate] datetime NULL);
CREATE TABLE [Replies] ([ReplyID] nvarchar(36) NOT NULL PRIMARY KEY, [MessageRefID] nvarchar(36) NOT NULL REFERENCES [Messages]([MessageID]), [Content] ntext NULL, [Author] nvarchar(50) NULL, [CreateDate] datetime NULL);
CREATE TABLE [DQID] ([TableName] nvarchar(128) NOT NULL PRIMARY KEY, [ID] int NOT NULL);
