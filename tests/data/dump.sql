# MySQL dump 8.23
#
# Table structure for table 'users'
#
CREATE TABLE users (
  id int(11) NOT NULL auto_increment,
  email varchar(100) binary NOT NULL default '',
  joined date NOT NULL default '0000-00-00',
  balance double(10,2) NOT NULL default '0.00',
  PRIMARY KEY  (id),
  UNIQUE KEY contact (email,joined),
  KEY joined (joined),
  FULLTEXT KEY bio (email)
) TYPE=MyISAM;
