-- The save data's tables and first rows, run when the save file is new.
CREATE TABLE PublicInfo (Name TEXT NOT NULL, Key INTEGER NOT NULL, Value TEXT NOT NULL, PRIMARY KEY (Name, Key));
CREATE TABLE GameInfo (Key TEXT PRIMARY KEY, Value TEXT NOT NULL);

INSERT INTO GameInfo (Key, Value) VALUES ('IsGuideOver', '0'), ('FindGemCurCount', '0'), ('CurLevel', '1'), ('CurRole', '1');

INSERT INTO PublicInfo (Name, Key, Value) VALUES
('OpenPropCount', 1, '0'), ('OpenPropCount', 2, '0'), ('OpenPropCount', 3, '0'),
('OpenPropUISelectedState', 1, 'false'), ('OpenPropUISelectedState', 2, 'false'), ('OpenPropUISelectedState', 3, 'false'),
('OpenPropGameUsingState', 1, 'false'), ('OpenPropGameUsingState', 2, 'false'), ('OpenPropGameUsingState', 3, 'false'),
('RoleLevel', 1, '1'), ('RoleLevel', 2, '1'), ('RoleLevel', 3, '1'), ('RoleLevel', 4, '1'), ('RoleLevel', 5, '1'),
('RoleOwned', 1, 'true'), ('RoleOwned', 2, 'false'), ('RoleOwned', 3, 'false'), ('RoleOwned', 4, 'false'), ('RoleOwned', 5, 'false'),
('RoleTrial', 1, 'false'), ('RoleTrial', 2, 'false'), ('RoleTrial', 3, 'false'), ('RoleTrial', 4, 'false'), ('RoleTrial', 5, 'false'),
('RoleBonus', 1, 'exp'), ('RoleBonus', 2, 'gem'), ('RoleBonus', 3, 'exp'), ('RoleBonus', 4, 'exp'), ('RoleBonus', 5, 'gem'),
('LevelPass', 1, 'false'), ('LevelPass', 2, 'false'), ('LevelPass', 3, 'false'), ('LevelPass', 4, 'false'),
('LevelType', 1, '0'), ('LevelType', 2, '0'), ('LevelType', 3, '0'), ('LevelType', 4, '0'),
('Item', 21001, '0');
