-- The tables and columns that ExamTimeTable.aspx's SQL names, for PostgreSQL.
create table department (dept_code varchar(10) primary key, dept_name varchar(100), college_code varchar(10));
create table course (course_id varchar(10), course_name varchar(100), degree_code varchar(10), graduation varchar(10), college_code varchar(10));
create table degree (degree_code varchar(10) primary key, course_id varchar(10), dept_code varchar(10), college_code varchar(10), edu_level varchar(20));
create table registration (roll_no varchar(20) primary key, batch_year integer, degree_code varchar(10), college_code varchar(10),
    current_semester integer, cc integer default 0, delflag integer default 0, examflag varchar(20));
create table exam_details (degree_code varchar(10), batch_year integer, current_semester integer, endsemester integer);
create table coe_semester_detail (batch_year integer, degree_code varchar(10), current_semester integer, exam_startdate date, exam_enddate date);
create table subject (subject_no serial primary key, subject_code varchar(20), subject_name varchar(100), degree_code varchar(10),
    batch_year integer, semester integer, subject_type varchar(20), header_id integer, headercode integer,
    priority integer, session varchar(5));
create table mark_headername (header_id integer primary key, header_name varchar(100));
create table exam_timetable (exam_code serial primary key, exam_date date, degree_code varchar(10), batch_year integer,
    current_semester integer, end_semester integer);
create table exam_time_subject (exam_code integer, subject_no integer, session varchar(5));
create table exam_time_holiday (exam_date date, holiday_desc varchar(50), holiday_status integer);
create table tbl_programme_notes_assignment (date_of_editing date, month_column varchar(20));
create table special_hr_dept (dept_code varchar(10) primary key, uni_lock integer default 0);
create table com_appdefaults (value varchar(100), text varchar(100), name varchar(100), college_code varchar(10));
create table new_inspack_srignetwh (user_code varchar(10), college_code varchar(10), linkname varchar(100), linkvalue varchar(500));
