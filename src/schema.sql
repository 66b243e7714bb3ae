-- The databases, table and user that VMSWizz needs (App.config's connStr names the user).
CREATE DATABASE IF NOT EXISTS logopclocal;
CREATE DATABASE IF NOT EXISTS zz;

CREATE TABLE IF NOT EXISTS logopclocal.uploads (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    dtg DATETIME,
    data TEXT
);

CREATE USER IF NOT EXISTS 'vmswizz'@'localhost' IDENTIFIED BY 'vmswizz';
GRANT ALL PRIVILEGES ON logopclocal.* TO 'vmswizz'@'localhost';
GRANT ALL PRIVILEGES ON zz.* TO 'vmswizz'@'localhost';
FLUSH PRIVILEGES;
