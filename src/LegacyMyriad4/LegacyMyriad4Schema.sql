-- The tables that MyriadNewsDatabase4 reads, in syntax that SQL Server and SQLite both take.
CREATE TABLE [Stories] (
    [Reference] INT PRIMARY KEY,
    [GUID] NVARCHAR(50),
    [SourceReference] INT,
    [Created] DATETIME,
    [Category] INT,
    [Priority] INT,
    [HasHighlightWords] BIT,
    [Flags] INT,
    [Title] NVARCHAR(255),
    [Author] NVARCHAR(100),
    [ApprovedBy] NVARCHAR(100),
    [Used] NVARCHAR(100),
    [Hyperlink] NVARCHAR(1000),
    [Body] NVARCHAR(4000),
    [BodyShort] NVARCHAR(4000),
    [WebTitle] NVARCHAR(255),
    [WebSubTitle] NVARCHAR(255),
    [WebBody] NVARCHAR(4000),
    [WebBodyShort] NVARCHAR(4000),
    [DABBody] NVARCHAR(4000),
    [OutCue] NVARCHAR(255),
    [Cut] NVARCHAR(255),
    [OriginalAudioFile] NVARCHAR(1000),
    [ExternalReference] NVARCHAR(255),
    [Notes] NVARCHAR(4000),
    [LastModified] DATETIME,
    [StartDate] DATETIME,
    [EndDate] DATETIME,
    [KillDate] DATETIME
);

CREATE TABLE [StoryAttachments] (
    [StoryReference] INT,
    [Position] INT,
    [ImageFilename] NVARCHAR(1000)
);

CREATE TABLE [StoryMediaAttachments] (
    [StoryReference] INT,
    [Position] INT,
    [MediaFilename] NVARCHAR(1000)
);
