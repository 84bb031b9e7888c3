-- SQLite schema of the tables KXCXWDBContext maps, with the seed rows the code names.
-- Applied by scripts/start.sh when the database file is absent.
CREATE TABLE SysItemInfo (
    ItemID varchar(36) NOT NULL PRIMARY KEY,
    ItemName nvarchar(50) NOT NULL
);
CREATE TABLE SysItemDetial (
    ItemDeitalID varchar(36) NOT NULL PRIMARY KEY,
    ItemDeitalPID varchar(36) NULL,
    ItemID varchar(36) NOT NULL,
    itemDetialName nvarchar(100) NOT NULL,
    OrderID int NULL,
    CreateDate datetime NULL
);
CREATE TABLE SysUserInfo (
    UserID varchar(36) NOT NULL PRIMARY KEY,
    UserName nvarchar(50) NOT NULL,
    UserPwd nvarchar(50) NOT NULL,
    NickName nvarchar(50) NOT NULL,
    Email nvarchar(100) NOT NULL,
    Tel nvarchar(50) NULL,
    IM nvarchar(50) NULL,
    RegistrDate datetime NULL,
    LastLoginIp nvarchar(50) NULL,
    LastLoginDate nvarchar(50) NULL,
    LoginNumber int NULL,
    VerificationCode nvarchar(50) NULL,
    UserStatus int NULL,
    UserType varchar(36) NULL
);
CREATE TABLE SysUserProfile (
    UserID varchar(36) NOT NULL PRIMARY KEY
);
CREATE TABLE AnnouncementInfo (
    AnnouncementID varchar(36) NOT NULL PRIMARY KEY,
    ItemID varchar(36) NOT NULL,
    AnnouncementContent nvarchar(500) NOT NULL,
    CreatePersonID varchar(36) NOT NULL,
    CreateDate datetime NOT NULL
);
CREATE TABLE PublichInformation (
    InformationID varchar(36) NOT NULL PRIMARY KEY,
    Title nvarchar(100) NOT NULL,
    Brand nvarchar(100) NULL,
    ItemDeitalID varchar(36) NULL,
    PromotionType varchar(36) NULL,
    Other nvarchar(200) NULL,
    OriginalPrice decimal(18,2) NULL,
    Discount decimal(18,2) NULL,
    PresentPrice decimal(18,2) NULL,
    ShopUrl nvarchar(200) NULL,
    StartDate datetime NULL,
    EndDate datetime NULL,
    Addres nvarchar(200) NULL,
    Mobile nvarchar(50) NULL,
    ContactPerson nvarchar(50) NULL,
    IM nvarchar(50) NULL,
    MapUrl nvarchar(200) NULL,
    PictureShow ntext NULL,
    Desception ntext NULL,
    InfoSource varchar(36) NULL,
    PriorityLevel int NULL,
    InfoType int NULL,
    AreaType varchar(36) NULL,
    PublishID varchar(36) NULL,
    Status int NOT NULL,
    PublishDate datetime NOT NULL
);
CREATE TABLE InformationReview (
    ReviewID varchar(36) NOT NULL PRIMARY KEY,
    InformationID varchar(36) NOT NULL,
    ReViewContent nvarchar(500) NOT NULL,
    NickName nvarchar(50) NULL,
    UserID varchar(36) NULL,
    CreateDate datetime NOT NULL
);
CREATE TABLE sysdiagrams (
    diagram_id int NOT NULL PRIMARY KEY,
    name nvarchar(128) NOT NULL
);

-- Dictionaries: the four read from Web.config appSettings, the user types the Admin pages name,
-- and the areas of the home page.
INSERT INTO SysItemInfo (ItemID, ItemName) VALUES
    ('3B1C7A52-6E0D-4A8F-9C41-2D7E5B90A113', '促销类别'),
    ('7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21', '商品类别'),
    ('52FF4ABB-CE8E-44C8-AF97-87D811A99866', '用户类别'),
    ('C5A81E3D-94F2-4B07-A6DC-5E12F8B7D034', '信息来源'),
    ('D0A4B1C8-2F6E-4A93-B7E5-61C9D3F2A845', '区域类别');

INSERT INTO SysItemDetial (ItemDeitalID, ItemDeitalPID, ItemID, itemDetialName, OrderID, CreateDate) VALUES
    ('D3BB0CB2-1687-4695-B465-FCD62E4C8359', NULL, '7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21', '服装鞋包', 1, '2026-01-01 00:00:01'),
    ('D6555FCA-1C55-4EE8-B5A3-9D071F38BDC8', NULL, '7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21', '数码家电', 2, '2026-01-01 00:00:02'),
    ('A0849008-8481-4F9D-87F6-5378DBE44CCB', NULL, '7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21', '美食特产', 3, '2026-01-01 00:00:03'),
    ('57B80499-26F8-48C1-BBF9-60FC3D67152D', NULL, '7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21', '家居日用', 4, '2026-01-01 00:00:04'),
    ('5B1EBD6F-B183-4E97-BFEC-A73EBC5812AB', NULL, '7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21', '美妆个护', 5, '2026-01-01 00:00:05'),
    ('0EFECA0B-A21A-4B29-BAEE-6A8E5E844CA2', NULL, '7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21', '母婴玩具', 6, '2026-01-01 00:00:06'),
    ('F7E6D5C4-B3A2-4190-8F7E-6D5C4B3A2918', 'D3BB0CB2-1687-4695-B465-FCD62E4C8359', '7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21', '女装', 7, '2026-01-01 00:00:07'),
    ('E1F2A3B4-C5D6-4E7F-8091-A2B3C4D5E6F7', 'D6555FCA-1C55-4EE8-B5A3-9D071F38BDC8', '7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21', '手机', 8, '2026-01-01 00:00:08'),
    ('C862523F-1034-4473-B306-3B3EDB876F77', NULL, '52FF4ABB-CE8E-44C8-AF97-87D811A99866', '个人', 1, '2026-01-01 00:00:00'),
    ('288602C8-094D-445B-B51F-52FCA8A9551C', NULL, '3B1C7A52-6E0D-4A8F-9C41-2D7E5B90A113', '新品促销', 1, '2026-01-01 00:00:00'),
    ('FF2BB1F4-E4D7-43D7-9454-B478462993F7', NULL, 'C5A81E3D-94F2-4B07-A6DC-5E12F8B7D034', '网友发布', 1, '2026-01-01 00:00:00'),
    ('69A8F0BA-6DD3-46B3-AB03-2E4688687153', NULL, 'D0A4B1C8-2F6E-4A93-B7E5-61C9D3F2A845', '精品推荐', 1, '2026-01-01 00:00:00'),
    ('96B19C29-4158-4D21-B417-09F48B888E7E', NULL, 'D0A4B1C8-2F6E-4A93-B7E5-61C9D3F2A845', '特色商家', 2, '2026-01-01 00:00:00');
