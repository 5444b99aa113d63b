-- Sample data: college 13 (the sign-in stand-in's), a UG and a PG degree of its Computer Science
-- department, batch years 2023 and 2024 with registrations, and the subjects of each class.
-- The PG class has no current semester yet (Subject Priority asks to update it).
insert into department values ('38', 'Computer Science', '13');
insert into course values ('1', 'B.Sc', '50', 'UG', '13'), ('2', 'M.Sc', '63', 'PG', '13');
insert into degree values ('50', '1', '38', '13', 'UG'), ('63', '2', '38', '13', 'PG');
insert into special_hr_dept values ('38', 0);
insert into registration values
    ('23UCS01', 2023, '50', '13', 3, 0, 0, null), ('23UCS02', 2023, '50', '13', 3, 0, 0, null),
    ('24UCS01', 2024, '50', '13', 1, 0, 0, null),
    ('24PCS01', 2024, '63', '13', null, 0, 0, null);
insert into exam_details values ('50', 2023, 3, 0);
insert into coe_semester_detail values
    (2023, '50', 3, '2027-03-04', '2027-03-08'), (2024, '50', 1, '2027-03-04', '2027-03-08');
insert into mark_headername values (1, 'Internal Assessment');
insert into subject (subject_code, subject_name, degree_code, batch_year, semester, subject_type, header_id, headercode) values
    ('CS301', 'Data Structures', '50', 2023, 3, 'Theory', null, null),
    ('CS302', 'Operating Systems', '50', 2023, 3, 'Theory', null, null),
    ('CS303', 'Computer Networks', '50', 2023, 3, 'Theory', null, null),
    ('CS304', 'Data Structures Lab', '50', 2023, 3, 'Practical', null, null),
    ('CS305', 'Internal Test', '50', 2023, 3, 'Markentry', 1, 1),
    ('CS101', 'Programming in C', '50', 2024, 1, 'Theory', null, null),
    ('ENV101', 'Environmental Studies', '50', 2024, 1, 'Theory', null, null),
    ('MCS101', 'Advanced Algorithms', '63', 2024, 1, 'Theory', null, null),
    ('ENV101', 'Environmental Studies', '63', 2024, 1, 'Theory', null, null);
