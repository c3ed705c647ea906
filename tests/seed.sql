-- One product level per test, and a deleted one that the list must leave out.
USE pos;
DELETE FROM ralrilio_mappingterminal;
DELETE FROM productlevel;
INSERT INTO productlevel VALUES (1, 'Load', 0), (2, 'Show', 0), (3, 'Add', 0), (4, 'Update', 0),
    (5, 'Cancel', 0), (6, 'Delete', 0), (9, 'Gone', 1);
INSERT INTO ralrilio_mappingterminal VALUES (2, 201, 'T-201'), (3, 301, 'T-301'), (4, 401, 'T-401'),
    (5, 501, 'T-501'), (6, 601, 'T-601');
