INSERT INTO [Stories] ([Reference], [Created], [Category], [Priority], [Flags], [Title], [Author], [Body], [OriginalAudioFile], [LastModified])
VALUES (1, '2026-12-14 08:00:00', 3, 1, 1, 'Flood warning', 'Ann Lee', 'Rivers are rising.', './audio/flood.mp3', '2026-12-14 08:05:00'),
    (2, '2026-12-14 09:00:00', 5, 2, 0, 'Cup final', 'Raj Patel', 'The final ends 2-1.', 'file:///audio/final.wav', '2026-12-14 09:30:00');
INSERT INTO [StoryAttachments] VALUES (1, 2, '/images/river.png'), (1, 1, './images/bridge.jpg'), (2, 1, 'file:///images/goal.jpg');
INSERT INTO [StoryMediaAttachments] VALUES (2, 1, 'video/highlights.mp4');
