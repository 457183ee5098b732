CREATE DATABASE IF NOT EXISTS CalroVio_DB;
CREATE USER IF NOT EXISTS 'calrovio'@'localhost' IDENTIFIED BY 'calrovio';
GRANT ALL ON CalroVio_DB.* TO 'calrovio'@'localhost';
USE CalroVio_DB;
CREATE TABLE IF NOT EXISTS AdminLogin (Id bigint PRIMARY KEY, UserName longtext, Password longtext, Role bigint, IsActive bigint);
CREATE TABLE IF NOT EXISTS Tbl_EmailLeads (Id bigint PRIMARY KEY AUTO_INCREMENT, Email longtext, IsActive bigint, Get_Date datetime);
CREATE TABLE IF NOT EXISTS Tbl_Enquiry (Id bigint PRIMARY KEY AUTO_INCREMENT, FullName longtext, Email longtext, Phone longtext, Message longtext, IsActive bigint, Get_Date datetime);
-- admin / Admin@123 (Base64 of the MD5 of the password)
INSERT IGNORE INTO AdminLogin VALUES (1, 'admin', 'DnUXFB+1PyHuQ5s1W1odCg==', 1, 1);
