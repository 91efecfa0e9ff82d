if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[FK_ORDER_CUSTOMER]') and OBJECTPROPERTY(id, N'IsConstraint') = 1)alter table [ORDER] drop constraint [FK_ORDER_CUSTOMER]
GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[FK_ORDER_EMAIL]') and OBJECTPROPERTY(id, N'IsConstraint') = 1)alter table [ORDER] drop constraint [FK_ORDER_EMAIL]
GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[FK_ORDER_ITEM_ORDER]') and OBJECTPROPERTY(id, N'IsConstraint') = 1)alter table [ORDER_ITEM] drop constraint [FK_ORDER_ITEM_ORDER]
GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[CUSTOMER]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)drop table [dbo].[CUSTOMER]
GO

CREATE TABLE [CUSTOMER](
[ID]  bigint NOT NULL,
[NAME]  varchar(100) NOT NULL,
[EMAIL]  varchar(200) NULL,
[CREATED]  datetime NULL DEFAULT GETDATE(),
[NOTES]  text NULL,
[UTC_OFFSET]  smallint NULL)
GO

if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[ORDER]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)drop table [dbo].[ORDER]
GO

CREATE TABLE [ORDER](
[ID]  bigint NOT NULL,
[CUSTOMER_ID]  bigint NOT NULL,
[AMOUNT]  float(12) NULL DEFAULT 0,
[CREATED_BY]  varchar(30) NULL DEFAULT SYSTEM_USER,
[SHIPPED]  datetime NULL,
[CUSTOMER_EMAIL]  varchar(200) NULL)
GO

if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[ORDER_ITEM]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)drop table [dbo].[ORDER_ITEM]
GO

CREATE TABLE [ORDER_ITEM](
[ORDER_ID]  bigint IDENTITY(1,1) NOT NULL,
[LINE]  smallint NOT NULL,
[QUANTITY]  float(38) NULL)
GO

ALTER TABLE [CUSTOMER] ADD CONSTRAINT [PK_CUSTOMER] PRIMARY KEY NONCLUSTERED([ID])
GO
ALTER TABLE [ORDER] ADD CONSTRAINT [PK_ORDER] PRIMARY KEY NONCLUSTERED([ID])
GO
ALTER TABLE [ORDER_ITEM] ADD CONSTRAINT [PK_ORDER_ITEM] PRIMARY KEY CLUSTERED([ORDER_ID], [LINE])
GO
ALTER TABLE [CUSTOMER] ADD CONSTRAINT [UQ_CUSTOMER_EMAIL] UNIQUE NONCLUSTERED([EMAIL])
GO
CREATE NONCLUSTERED INDEX [IX_ORDER_CUSTOMER]ON [ORDER]([CUSTOMER_ID] ASC, [CREATED_BY] ASC)
GO
ALTER TABLE [ORDER] ADD CONSTRAINT [FK_ORDER_CUSTOMER] FOREIGN KEY([CUSTOMER_ID]) REFERENCES [CUSTOMER]([ID])
GO
ALTER TABLE [ORDER_ITEM] ADD CONSTRAINT [FK_ORDER_ITEM_ORDER] FOREIGN KEY([ORDER_ID]) REFERENCES [ORDER]([ID])
GO
ALTER TABLE [ORDER] ADD CONSTRAINT [CK_ORDER_AMOUNT] CHECK(AMOUNT >= 0)
GO
