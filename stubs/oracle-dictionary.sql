-- Stand-in for the Oracle server's data dictionary, loaded into PostgreSQL by
-- stubs/start-oracle-standin.sh. The ALL_ tables hold the rows of each owner's objects; the
-- USER_ views show the logged-in user's own, as Oracle's do, with the columns the program reads.
-- Numbers are numeric, as Oracle's NUMBER.

CREATE TABLE all_tables (
    owner               text NOT NULL DEFAULT upper(current_user),
    table_name          text NOT NULL
);

CREATE TABLE all_tab_columns (
    owner               text NOT NULL DEFAULT upper(current_user),
    table_name          text NOT NULL,
    column_id           numeric NOT NULL,
    column_name         text NOT NULL,
    data_type           text NOT NULL,
    data_length         numeric NOT NULL,
    data_precision      numeric,
    data_scale          numeric,
    data_default        text,
    nullable            text NOT NULL
);

CREATE TABLE all_indexes (
    owner               text NOT NULL DEFAULT upper(current_user),
    index_name          text NOT NULL,
    table_name          text NOT NULL,
    uniqueness          text NOT NULL,
    index_type          text NOT NULL
);

CREATE TABLE all_ind_columns (
    owner               text NOT NULL DEFAULT upper(current_user),
    index_name          text NOT NULL,
    column_name         text NOT NULL,
    column_position     numeric NOT NULL,
    descend             text NOT NULL
);

CREATE TABLE all_constraints (
    owner               text NOT NULL DEFAULT upper(current_user),
    constraint_name     text NOT NULL,
    constraint_type     text NOT NULL,
    table_name          text NOT NULL,
    index_name          text,
    r_constraint_name   text,
    search_condition    text
);

CREATE TABLE all_cons_columns (
    owner               text NOT NULL DEFAULT upper(current_user),
    constraint_name     text NOT NULL,
    column_name         text NOT NULL,
    position            numeric NOT NULL
);

CREATE VIEW user_tables AS
    SELECT table_name FROM all_tables WHERE owner = upper(current_user);

CREATE VIEW user_tab_columns AS
    SELECT table_name, column_id, column_name, data_type, data_length, data_precision, data_scale, data_default, nullable
    FROM all_tab_columns WHERE owner = upper(current_user);

CREATE VIEW user_indexes AS
    SELECT index_name, table_name, uniqueness, index_type FROM all_indexes WHERE owner = upper(current_user);

CREATE VIEW user_ind_columns AS
    SELECT index_name, column_name, column_position, descend FROM all_ind_columns WHERE owner = upper(current_user);

CREATE VIEW user_constraints AS
    SELECT constraint_name, constraint_type, table_name, index_name, r_constraint_name, search_condition
    FROM all_constraints WHERE owner = upper(current_user);

CREATE VIEW user_cons_columns AS
    SELECT constraint_name, column_name, position FROM all_cons_columns WHERE owner = upper(current_user);

CREATE FUNCTION nvl(anycompatible, anycompatible) RETURNS anycompatible
    LANGUAGE sql AS 'SELECT coalesce($1, $2)';
