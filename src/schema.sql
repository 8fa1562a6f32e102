CREATE DATABASE IF NOT EXISTS loginserver;
CREATE USER IF NOT EXISTS 'loginserver'@'localhost' IDENTIFIED BY 'loginserver';
GRANT ALL ON loginserver.* TO 'loginserver'@'localhost';
CREATE TABLE IF NOT EXISTS loginserver.account (
  userID INT AUTO_INCREMENT PRIMARY KEY,
  username VARCHAR(32) NOT NULL UNIQUE,
  password VARCHAR(64) NOT NULL,
  nickname VARCHAR(32) NOT NULL DEFAULT '',
  Login1 CHAR(1) NOT NULL DEFAULT '1'
);
