-- Sample content of the SQL Server stand-in: what the start needs to run the Wrench Drive jobs by hand.

-- Server 1: drive W: is the shared folder /tmp/WrenchDrive/Share (made by the README's start command)
INSERT INTO SERVER_MST VALUES (1, 'W', '/tmp/WrenchDrive/Share');

-- Windows authentication (AUTHENTICATION_TYPE other than 0 = Nucleus); admin is an administrator
INSERT INTO SYS_CONFIG VALUES (1);
INSERT INTO USER_MSTR VALUES (1, 'admin', 1), (2, 'jsmith', 0), (3, 'mjones', 0);
INSERT INTO USER_AUTHENTICATION_DETAILS VALUES (1, 'NUCLEUS\admin'), (2, 'NUCLEUS\jsmith'), (3, 'NUCLEUS\mjones');

-- Genealogy levels and tree (OBJECT 0); the leaves 3, 4 and 6 have Wrench Drive enabled
INSERT INTO LEVEL_MASTER VALUES (0, 'LEVEL_0', 'Plant'), (0, 'LEVEL_1', 'Line'), (0, 'LEVEL_2', 'Equipment'), (0, NULL, 'Unused');
INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, GENO_DESCRIPTION, GENEALOGY_STRING, LEVEL_0, LEVEL_1, LEVEL_2) VALUES
    (1, NULL, 0, 0, 'North Plant', 'PL1', 'PL1', NULL, NULL),
    (2, 1, 0, 1, 'Assembly Line', 'PL1-ASM', 'PL1', 'ASM', NULL),
    (3, 2, 0, 2, 'Pumps', 'PL1-ASM-PMP', 'PL1', 'ASM', 'PMP'),
    (4, 2, 0, 2, 'Valves', 'PL1-ASM-VLV', 'PL1', 'ASM', 'VLV'),
    (5, 1, 0, 1, 'Packing Line', 'PL1-PCK', 'PL1', 'PCK', NULL),
    (6, 5, 0, 2, 'Conveyors', 'PL1-PCK-CNV', 'PL1', 'PCK', 'CNV');
INSERT INTO DP_LEVEL_DOC VALUES (1, 0), (2, 0), (3, 1), (4, 1), (5, 0), (6, 1);

-- Custom properties with lists of values (LOV_TYPE 1), in class 1, linked to the three leaves
INSERT INTO CUSTOM_CHAR_MSTR VALUES (1, 'Material', 'CHAR_MATERIAL', 1, 1, 50, 0), (2, 'Document Type', 'CHAR_DOC_TYPE', 1, 1, 50, 0), (3, 'Status', 'CHAR_STATUS', 1, 1, 50, 0);
INSERT INTO CUSTOM_CLASS_MSTR VALUES (1, 1);
INSERT INTO CUSTOM_CLASS_CHAR_MSTR VALUES (1, 1, 0), (1, 2, 0), (1, 3, 0);
INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK VALUES (1, 0, 3), (1, 0, 4), (1, 0, 6);
INSERT INTO CUSTOM_LOV_MSTR VALUES
    (1, 1, 1, 'SS', 'Stainless Steel'), (2, 1, 1, 'CS', 'Carbon Steel'), (3, 1, 1, 'PVC', 'Polyvinyl Chloride'),
    (4, 1, 2, 'DWG', 'Drawing'), (5, 1, 2, 'MAN', 'Manual'), (6, 1, 2, 'DS', 'Data Sheet'),
    (7, 1, 3, 'WIP', 'Work in Progress'), (8, 1, 3, 'REL', 'Released');

-- Two documents filed in the vault (outside the Wrench Drive root path), with their property values
INSERT INTO FILE_INDEX VALUES (1, 1, 1, '/tmp/WrenchDrive/Vault\PL1-ASM-PMP', 'P-100.pdf', 'C:\Users\jsmith\Documents'), (2, 1, 2, '/tmp/WrenchDrive/Vault\PL1-PCK-CNV', 'C-200.dwg', 'C:\Users\mjones\Documents');
INSERT INTO DOC_INFO VALUES (1, 1, 3, 'P-100', '1'), (2, 2, 6, 'C-200', '2');
INSERT INTO CUSTOM_OBJECT_CHAR_LOV_VALUES VALUES (1, 0, 0, 1, 1), (1, 0, 0, 2, 6), (2, 0, 0, 2, 4);

-- Wrench Drive configuration (CONFIG_TYPE 21 = Nucleus_Objects.WrenchDrive, ORDER_ID -1): root path inside the shared folder, no paths configured yet
INSERT INTO CONFIG_WRENCH_DRIVE VALUES (-1, 21, 'W:\Documents', 0, 0);
