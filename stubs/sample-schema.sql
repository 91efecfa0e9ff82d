-- Sample schema for the Oracle stand-in: the dictionary rows of three tables, owned by the user
-- that loads them (stubs/start-oracle-standin.sh loads them as TEST1).

INSERT INTO all_tables (table_name) VALUES ('CUSTOMER'), ('ORDER'), ('ORDER_ITEM');

INSERT INTO all_tab_columns (table_name, column_id, column_name, data_type, data_length, data_precision, data_scale, data_default, nullable) VALUES
    ('CUSTOMER',   1, 'ID',          'NUMBER',   22,   10,   0,    NULL,      'N'),
    ('CUSTOMER',   2, 'NAME',        'VARCHAR2', 100,  NULL, NULL, NULL,      'N'),
    ('CUSTOMER',   3, 'EMAIL',       'VARCHAR2', 200,  NULL, NULL, NULL,      'Y'),
    ('CUSTOMER',   4, 'CREATED',     'DATE',     7,    NULL, NULL, 'SYSDATE', 'Y'),
    ('CUSTOMER',   5, 'NOTES',       'CLOB',     4000, NULL, NULL, NULL,      'Y'),
    ('CUSTOMER',   6, 'UTC_OFFSET',  'NUMBER',   22,   2,    0,    NULL,      'Y'),
    ('ORDER',      1, 'ID',          'NUMBER',   22,   10,   0,    NULL,      'N'),
    ('ORDER',      2, 'CUSTOMER_ID', 'NUMBER',   22,   10,   0,    NULL,      'Y'),
    ('ORDER',      3, 'AMOUNT',      'NUMBER',   22,   12,   2,    '0',       'Y'),
    ('ORDER',      4, 'CREATED_BY',  'VARCHAR2', 30,   NULL, NULL, 'USER',    'Y'),
    ('ORDER',      5, 'SHIPPED',     'TIMESTAMP(6)', 11, NULL, 6,  NULL,      'Y'),
    ('ORDER',      6, 'CUSTOMER_EMAIL', 'VARCHAR2', 200, NULL, NULL, NULL,     'Y'),
    ('ORDER_ITEM', 1, 'ORDER_ID',    'NUMBER',   22,   10,   0,    NULL,      'N'),
    ('ORDER_ITEM', 2, 'LINE',        'NUMBER',   22,   4,    0,    NULL,      'N'),
    ('ORDER_ITEM', 3, 'QUANTITY',    'NUMBER',   22,   NULL, NULL, NULL,      'Y');

INSERT INTO all_indexes (index_name, table_name, uniqueness, index_type) VALUES
    ('PK_CUSTOMER',          'CUSTOMER',   'UNIQUE',    'NORMAL'),
    ('UQ_CUSTOMER_EMAIL',    'CUSTOMER',   'UNIQUE',    'NORMAL'),
    ('SYS_IL0000051234C00005$$', 'CUSTOMER', 'UNIQUE',  'LOB'),
    ('PK_ORDER',             'ORDER',      'UNIQUE',    'NORMAL'),
    ('IX_ORDER_CUSTOMER',    'ORDER',      'NONUNIQUE', 'NORMAL'),
    ('PK_ORDER_ITEM',        'ORDER_ITEM', 'UNIQUE',    'IOT - TOP');

INSERT INTO all_ind_columns (index_name, column_name, column_position, descend) VALUES
    ('PK_CUSTOMER',       'ID',          1, 'ASC'),
    ('UQ_CUSTOMER_EMAIL', 'EMAIL',       1, 'ASC'),
    ('PK_ORDER',          'ID',          1, 'ASC'),
    ('IX_ORDER_CUSTOMER', 'CUSTOMER_ID', 1, 'ASC'),
    ('IX_ORDER_CUSTOMER', 'CREATED_BY',  2, 'ASC'),
    ('PK_ORDER_ITEM',     'ORDER_ID',    1, 'ASC'),
    ('PK_ORDER_ITEM',     'LINE',        2, 'ASC');

INSERT INTO all_constraints (constraint_name, constraint_type, table_name, index_name, r_constraint_name, search_condition) VALUES
    ('PK_CUSTOMER',         'P', 'CUSTOMER',   'PK_CUSTOMER',       NULL,          NULL),
    ('UQ_CUSTOMER_EMAIL',   'U', 'CUSTOMER',   'UQ_CUSTOMER_EMAIL', NULL,          NULL),
    ('SYS_C0011021',        'C', 'CUSTOMER',   NULL,                NULL,          '"NAME" IS NOT NULL'),
    ('PK_ORDER',            'P', 'ORDER',      'PK_ORDER',          NULL,          NULL),
    ('FK_ORDER_CUSTOMER',   'R', 'ORDER',      NULL,                'PK_CUSTOMER', NULL),
    ('FK_ORDER_EMAIL',      'R', 'ORDER',      NULL,                'UQ_CUSTOMER_EMAIL', NULL),
    ('CK_ORDER_CUSTOMER',   'C', 'ORDER',      NULL,                NULL,          '"CUSTOMER_ID" IS NOT NULL'),
    ('CK_ORDER_AMOUNT',     'C', 'ORDER',      NULL,                NULL,          'AMOUNT >= 0'),
    ('PK_ORDER_ITEM',       'P', 'ORDER_ITEM', 'PK_ORDER_ITEM',     NULL,          NULL),
    ('FK_ORDER_ITEM_ORDER', 'R', 'ORDER_ITEM', NULL,                'PK_ORDER',    NULL);

INSERT INTO all_cons_columns (constraint_name, column_name, position) VALUES
    ('FK_ORDER_CUSTOMER',   'CUSTOMER_ID', 1),
    ('FK_ORDER_EMAIL',      'CUSTOMER_EMAIL', 1),
    ('FK_ORDER_ITEM_ORDER', 'ORDER_ID',    1);
