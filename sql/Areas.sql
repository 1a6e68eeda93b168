CREATE TABLE Area
(
    AreaCode nvarchar(20) NOT NULL PRIMARY KEY,
    AreaName nvarchar(50),
    Spell nvarchar(50),
    Wbx nvarchar(50),
    State nvarchar(10)
)
GO
CREATE PROCEDURE proc_AddArea @areaCode nvarchar(20), @areaName nvarchar(50), @spell nvarchar(50), @wbx nvarchar(50)
AS
INSERT INTO Area (AreaCode, AreaName, Spell, Wbx) VALUES (@areaCode, @areaName, @spell, @wbx)
GO
CREATE PROCEDURE proc_ModifyArea @areaCode nvarchar(20), @areaName nvarchar(50), @spell nvarchar(50), @wbx nvarchar(50)
AS
UPDATE Area SET AreaName = @areaName, Spell = @spell, Wbx = @wbx WHERE AreaCode = @areaCode
GO
CREATE PROCEDURE proc_ModifyAreaState @areaCode nvarchar(20), @state nvarchar(10)
AS
UPDATE Area SET State = @state WHERE AreaCode = @areaCode
GO
CREATE PROCEDURE proc_DeleteArea @areaCode nvarchar(20)
AS
DELETE FROM Area WHERE AreaCode = @areaCode
GO
CREATE PROCEDURE proc_IsExists @areaCode nvarchar(20)
AS
SELECT COUNT(*) FROM Area WHERE AreaCode = @areaCode
GO
