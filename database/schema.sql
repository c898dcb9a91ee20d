-- The ranking database that the ranking server's SQL runs on.
CREATE DATABASE IF NOT EXISTS melvolor_ranking;
CREATE TABLE IF NOT EXISTS melvolor_ranking.MIKASA3D (
	name VARCHAR(64) NOT NULL,
	score INT NOT NULL,
	id VARCHAR(64) NOT NULL,
	date DATETIME NOT NULL
);
