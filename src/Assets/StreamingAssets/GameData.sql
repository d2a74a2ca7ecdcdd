-- Car chase game data: the tables TableDataLoder reads at launch.
-- Cells written "a|b" are a number and its weight; weighted picks run over a row's cells in order.

-- Block weights per stage ("blocknum|weight"): blocknum is a block group (blockgroup index + 1).
-- Group 1 maps are pooled for every stage, group 2 after stage 5, group 3 after 45, group 4 after 60.
CREATE TABLE block ("index" INTEGER PRIMARY KEY, block1weight TEXT, block2weight TEXT, block3weight TEXT, block4weight TEXT);
INSERT INTO block VALUES
(1, '1|100', '2|0', '3|0', '4|0'),
(2, '1|70', '2|30', '3|0', '4|0'),
(3, '1|50', '2|50', '3|0', '4|0'),
(4, '1|40', '2|35', '3|25', '4|0'),
(5, '1|30', '2|25', '3|25', '4|20'),
(6, '1|20', '2|25', '3|25', '4|30');

-- Map_{n} prefabs of each block group; maps 10-12 share ObjPrefab_Map1's object layout.
CREATE TABLE blockgroup ("index" INTEGER PRIMARY KEY, count INTEGER, mapname1 INTEGER, mapname2 INTEGER, mapname3 INTEGER, mapname4 INTEGER);
INSERT INTO blockgroup VALUES
(0, 4, 1, 2, 3, 10),
(1, 3, 4, 5, 11, NULL),
(2, 3, 6, 7, 12, NULL),
(3, 2, 8, 9, NULL, NULL);

-- Map weights inside each block group ("mapnum|weight").
CREATE TABLE weight ("index" INTEGER PRIMARY KEY, count INTEGER, map1weight TEXT, map2weight TEXT, map3weight TEXT, map4weight TEXT);
INSERT INTO weight VALUES
(1, 4, '1|30', '2|30', '3|30', '10|10'),
(2, 3, '4|35', '5|35', '11|30', NULL),
(3, 3, '6|35', '7|35', '12|30', NULL),
(4, 2, '8|50', '9|50', NULL, NULL);

-- Traffic cars per block ("objectnum|weight").
CREATE TABLE ObjectCnt ("index" INTEGER PRIMARY KEY, name TEXT,
    car1 TEXT, car2 TEXT, car3 TEXT, car4 TEXT, car5 TEXT, car6 TEXT, car7 TEXT, car8 TEXT, car9 TEXT, car10 TEXT,
    car11 TEXT, car12 TEXT, car13 TEXT, car14 TEXT, car15 TEXT, car16 TEXT, car17 TEXT, car18 TEXT, car19 TEXT, car20 TEXT);
INSERT INTO ObjectCnt VALUES
(1, 'easy', '0|30', '1|40', '2|30', '3|0', '4|0', '5|0', '6|0', '7|0', '8|0', '9|0', '10|0', '11|0', '12|0', '13|0', '14|0', '15|0', '16|0', '17|0', '18|0', '19|0'),
(2, 'normal', '0|0', '1|30', '2|40', '3|30', '4|0', '5|0', '6|0', '7|0', '8|0', '9|0', '10|0', '11|0', '12|0', '13|0', '14|0', '15|0', '16|0', '17|0', '18|0', '19|0'),
(3, 'busy', '0|0', '1|0', '2|30', '3|40', '4|30', '5|0', '6|0', '7|0', '8|0', '9|0', '10|0', '11|0', '12|0', '13|0', '14|0', '15|0', '16|0', '17|0', '18|0', '19|0'),
(4, 'hard', '0|0', '1|0', '2|0', '3|25', '4|40', '5|35', '6|0', '7|0', '8|0', '9|0', '10|0', '11|0', '12|0', '13|0', '14|0', '15|0', '16|0', '17|0', '18|0', '19|0'),
(5, 'harder', '0|0', '1|0', '2|0', '3|0', '4|25', '5|40', '6|35', '7|0', '8|0', '9|0', '10|0', '11|0', '12|0', '13|0', '14|0', '15|0', '16|0', '17|0', '18|0', '19|0'),
(6, 'rush', '0|0', '1|0', '2|0', '3|0', '4|0', '5|25', '6|40', '7|35', '8|0', '9|0', '10|0', '11|0', '12|0', '13|0', '14|0', '15|0', '16|0', '17|0', '18|0', '19|0');

-- Cars on a blank map: weights of 0..4 cars.
CREATE TABLE blank ("index" INTEGER PRIMARY KEY, b0 INTEGER, b1 INTEGER, b2 INTEGER, b3 INTEGER, b4 INTEGER);
INSERT INTO blank VALUES
(1, 40, 30, 20, 10, 0),
(2, 20, 30, 30, 15, 5),
(3, 10, 20, 30, 25, 15);

-- Traffic car kinds: cara slow car, carb slip (police) car, carc destroy (bomb) car, card ads car.
CREATE TABLE cartype ("index" INTEGER PRIMARY KEY, name TEXT, cara INTEGER, carb INTEGER, carc INTEGER, card INTEGER);
INSERT INTO cartype VALUES
(1, 'slow only', 100, 0, 0, 0),
(2, 'slip', 80, 20, 0, 0),
(3, 'bomb', 65, 20, 10, 5),
(4, 'mixed', 55, 25, 13, 7),
(5, 'danger', 45, 27, 20, 8),
(6, 'chaos', 35, 30, 27, 8);

-- Car behaviour weights: general, escape (avoider), follow (stalker), random.
CREATE TABLE carpassive ("index" INTEGER PRIMARY KEY, name TEXT, general INTEGER, "escape" INTEGER, follow INTEGER, random INTEGER);
INSERT INTO carpassive VALUES
(1, 'calm', 100, 0, 0, 0),
(2, 'mild', 80, 12, 8, 0),
(3, 'lively', 65, 18, 12, 5),
(4, 'tricky', 50, 22, 20, 8),
(5, 'wild', 35, 27, 28, 10);

-- carpassive row used per car kind.
CREATE TABLE carpassiveprob ("index" INTEGER PRIMARY KEY, name TEXT, slow INTEGER, explosion INTEGER, slip INTEGER, ads INTEGER);
INSERT INTO carpassiveprob VALUES
(1, 'beginner', 1, 1, 1, 1),
(2, 'easy', 2, 1, 2, 1),
(3, 'normal', 2, 2, 3, 2),
(4, 'hard', 3, 3, 4, 3),
(5, 'expert', 4, 4, 5, 4);

-- num obstacles tried per block, each picked as speed bump, oil slick, barrier or none.
CREATE TABLE obstacle ("index" INTEGER PRIMARY KEY, num INTEGER, speedbump INTEGER, oil INTEGER, barrier INTEGER, none INTEGER);
INSERT INTO obstacle VALUES
(1, 0, 0, 0, 0, 100),
(2, 1, 30, 10, 10, 50),
(3, 2, 30, 15, 15, 40),
(4, 2, 25, 20, 25, 30),
(5, 3, 25, 25, 25, 25),
(6, 4, 25, 25, 30, 20);

-- Weights of 1..5 parts per block.
CREATE TABLE itemprop ("index" INTEGER PRIMARY KEY, "1item" INTEGER, "2item" INTEGER, "3item" INTEGER, "4item" INTEGER, "5item" INTEGER);
INSERT INTO itemprop VALUES
(1, 5, 15, 30, 30, 20),
(2, 10, 25, 30, 25, 10),
(3, 20, 30, 30, 15, 5),
(4, 30, 35, 20, 10, 5);

-- Weights of 0..4 oil cans, clocks, keys per block.
CREATE TABLE oilprop ("index" INTEGER PRIMARY KEY, "0item" INTEGER, "1item" INTEGER, "2item" INTEGER, "3item" INTEGER, "4item" INTEGER);
INSERT INTO oilprop VALUES
(1, 100, 0, 0, 0, 0),
(2, 55, 35, 10, 0, 0),
(3, 65, 28, 7, 0, 0),
(4, 75, 20, 5, 0, 0);

CREATE TABLE timeprop ("index" INTEGER PRIMARY KEY, "0item" INTEGER, "1item" INTEGER, "2item" INTEGER, "3item" INTEGER, "4item" INTEGER);
INSERT INTO timeprop VALUES
(1, 100, 0, 0, 0, 0),
(2, 60, 30, 10, 0, 0),
(3, 70, 24, 6, 0, 0),
(4, 78, 18, 4, 0, 0);

CREATE TABLE keyprop ("index" INTEGER PRIMARY KEY, "0item" INTEGER, "1item" INTEGER, "2item" INTEGER, "3item" INTEGER, "4item" INTEGER);
INSERT INTO keyprop VALUES
(1, 90, 10, 0, 0, 0),
(2, 85, 15, 0, 0, 0),
(3, 80, 20, 0, 0, 0);

-- Stage N is row N-1. stagetype: 1 gears only, 2 gears + time, 3 gears + oil, 4 gears + oil + time.
-- Later stages: busier traffic and roads, faster cars, higher goals; every 25th stage has no limits but a bigger goal.
CREATE TABLE stage ("index" INTEGER PRIMARY KEY, stagenum INTEGER, mapindex INTEGER, objectcntindex INTEGER, cartypeindex INTEGER,
    carpassive INTEGER, itemprob INTEGER, obstacleindex INTEGER, timeprob INTEGER, keyprob INTEGER, oilprob INTEGER, blankprob INTEGER,
    oilamount INTEGER, playtime INTEGER, goalscore INTEGER, ambulance INTEGER, carspeed INTEGER, stagetype INTEGER, keymoney INTEGER);
INSERT INTO stage
WITH RECURSIVE s(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM s WHERE n < 100),
t(n, st) AS (SELECT n, CASE WHEN n < 10 THEN 2 WHEN n % 25 = 0 THEN 1 WHEN n % 4 = 1 THEN 2 WHEN n % 4 = 2 THEN 3 ELSE 4 END FROM s)
SELECT n - 1, n,
    CASE WHEN n <= 5 THEN 1 WHEN n <= 20 THEN 2 WHEN n <= 45 THEN 3 WHEN n <= 60 THEN 4 WHEN n <= 80 THEN 5 ELSE 6 END,
    CASE WHEN n <= 5 THEN 1 WHEN n <= 15 THEN 2 WHEN n <= 30 THEN 3 WHEN n <= 50 THEN 4 WHEN n <= 75 THEN 5 ELSE 6 END,
    CASE WHEN n <= 3 THEN 1 WHEN n <= 10 THEN 2 WHEN n <= 25 THEN 3 WHEN n <= 45 THEN 4 WHEN n <= 70 THEN 5 ELSE 6 END,
    CASE WHEN n <= 10 THEN 1 WHEN n <= 25 THEN 2 WHEN n <= 50 THEN 3 WHEN n <= 75 THEN 4 ELSE 5 END,
    CASE WHEN n <= 10 THEN 1 WHEN n <= 35 THEN 2 WHEN n <= 70 THEN 3 ELSE 4 END,
    CASE WHEN n <= 5 THEN 1 WHEN n <= 15 THEN 2 WHEN n <= 30 THEN 3 WHEN n <= 50 THEN 4 WHEN n <= 75 THEN 5 ELSE 6 END,
    CASE WHEN n <= 30 THEN 2 WHEN n <= 70 THEN 3 ELSE 4 END,
    CASE WHEN n <= 30 THEN 1 WHEN n <= 70 THEN 2 ELSE 3 END,
    CASE WHEN n <= 30 THEN 2 WHEN n <= 70 THEN 3 ELSE 4 END,
    CASE WHEN n <= 30 THEN 1 WHEN n <= 70 THEN 2 ELSE 3 END,
    CASE WHEN n <= 45 THEN 60 WHEN n <= 80 THEN 55 ELSE 50 END,
    CASE WHEN n < 10 THEN 60 WHEN n <= 45 THEN 70 WHEN n <= 80 THEN 80 ELSE 90 END,
    (200 + 30 * (n - 1)) * (CASE WHEN st = 1 THEN 3 ELSE 2 END) / 2,
    CASE WHEN n <= 15 THEN 0 WHEN n <= 45 THEN 5 WHEN n <= 80 THEN 10 ELSE 15 END,
    CASE WHEN n <= 5 THEN 10 WHEN n <= 15 THEN 11 WHEN n <= 30 THEN 12 WHEN n <= 45 THEN 13 WHEN n <= 60 THEN 14 WHEN n <= 80 THEN 15 ELSE 16 END,
    st,
    10 + 5 * ((n - 1) / 10)
FROM t;

-- Stage buttons' places along the stage map path (0..1), row N-1 for stage N.
CREATE TABLE StageMapPos ("index" INTEGER PRIMARY KEY, progress REAL);
INSERT INTO StageMapPos
WITH RECURSIVE s(i) AS (SELECT 0 UNION ALL SELECT i + 1 FROM s WHERE i < 100)
SELECT i, ROUND(i / 99.0, 4) FROM s;

CREATE TABLE StartGameText ("index" INTEGER PRIMARY KEY, texteng TEXT, textkor TEXT);
INSERT INTO StartGameText VALUES
(0, 'READY', '준비'),
(1, 'GO!', '출발!'),
(2, 'FINISH!', '도착!');

-- The stages an infinite run (and a VS race) drives through, easy to hard; the last 15 repeat.
CREATE TABLE InfiniteModeData ("index" INTEGER PRIMARY KEY, stage INTEGER);
INSERT INTO InfiniteModeData
WITH RECURSIVE s(i) AS (SELECT 0 UNION ALL SELECT i + 1 FROM s WHERE i < 44)
SELECT i, 1 + i * 99 / 44 FROM s;

-- VS race maps: column blockK is map set K, one Map_{n} (1..12) per block of the race.
CREATE TABLE MultiModeData ("index" INTEGER PRIMARY KEY, block1 INTEGER, block2 INTEGER, block3 INTEGER, block4 INTEGER, block5 INTEGER,
    block6 INTEGER, block7 INTEGER, block8 INTEGER, block9 INTEGER, block10 INTEGER);
INSERT INTO MultiModeData
WITH RECURSIVE s(i) AS (SELECT 0 UNION ALL SELECT i + 1 FROM s WHERE i < 44)
SELECT i, (i * 5 + 0) % 12 + 1, (i * 7 + 3) % 12 + 1, (i * 5 + 6) % 12 + 1, (i * 7 + 9) % 12 + 1, (i * 11 + 1) % 12 + 1,
    (i * 5 + 4) % 12 + 1, (i * 7 + 8) % 12 + 1, (i * 11 + 5) % 12 + 1, (i * 5 + 10) % 12 + 1, (i * 7 + 2) % 12 + 1
FROM s;

-- Skill values per level (0 = not bought yet): booster seconds, brake recharge seconds, seconds lost per crash,
-- bumper guard %, lucky bonus points, magnet range; price of the next level in keys; ulevel the part grade shown.
CREATE TABLE SkillData ("index" INTEGER PRIMARY KEY, Level INTEGER, booster REAL, slow REAL, time REAL, bumper INTEGER, lucky INTEGER,
    magnet REAL, price INTEGER, ulevel INTEGER);
INSERT INTO SkillData VALUES
(0, 0, 0.0, 21.0, 7.0, 0, 0, 0.0, 100, 0),
(1, 1, 3.0, 20.0, 6.5, 5, 2, 1.0, 150, 1),
(2, 2, 3.3, 19.0, 6.0, 10, 4, 1.2, 250, 1),
(3, 3, 3.6, 18.0, 5.5, 15, 6, 1.4, 400, 1),
(4, 4, 3.9, 17.0, 5.0, 20, 8, 1.6, 600, 2),
(5, 5, 4.2, 16.0, 4.5, 25, 10, 1.8, 850, 2),
(6, 6, 4.5, 15.0, 4.0, 30, 12, 2.0, 1150, 3),
(7, 7, 4.8, 14.0, 3.5, 35, 14, 2.2, 1500, 3),
(8, 8, 5.1, 13.0, 3.0, 40, 16, 2.4, 1900, 4),
(9, 9, 5.4, 12.0, 2.5, 45, 18, 2.6, 2400, 4),
(10, 10, 6.0, 10.0, 2.0, 50, 20, 3.0, 0, 5);

-- Texts by id; columns follow LANGUAGE (eng serves DEFULT and ENG). Only eng and kor are written; the others repeat eng.
CREATE TABLE GameText ("index" INTEGER PRIMARY KEY, eng TEXT, kor TEXT, chi TEXT, zho TEXT, ita TEXT, spa TEXT, por TEXT, rus TEXT,
    ind TEXT, jpn TEXT, frm TEXT, gmh TEXT);
INSERT INTO GameText ("index", eng, kor) VALUES
(0, 'STAGE', '스테이지'),
(1, 'VS', '대전'),
(2, 'INFINITY', '무한 모드'),
(3, 'GARAGE', '차고'),
(4, 'Win Rate', '승률'),
(5, 'Wins', '승리'),
(6, 'Win Streak', '연승'),
(7, 'Lose Streak', '연패'),
(8, 'Find Opponent', '상대 찾기'),
(9, 'BEST', '최고 기록'),
(10, 'TOTAL', '누적 기록'),
(11, 'START', '시작'),
(12, 'Loading...', '로딩 중...'),
(100, 'Booster', '부스터'),
(101, 'Swipe up to burst forward, untouchable while it lasts.', '위로 밀면 잠시 무적 상태로 질주합니다.'),
(102, 'Boost duration', '부스터 지속 시간'),
(103, '{0}s (next level +{1}s)', '{0}초 (다음 레벨 +{1}초)'),
(104, '{0} (MAX)', '{0} (최대)'),
(105, 'Brake', '브레이크'),
(106, 'Swipe down to slow down and steer more sharply.', '아래로 밀면 속도를 줄이고 더 빠르게 방향을 바꿉니다.'),
(107, 'Recharge time', '충전 시간'),
(108, '{0}s (next level -{1}s)', '{0}초 (다음 레벨 -{1}초)'),
(109, 'Unlocks after clearing stage 4.', '스테이지 4를 클리어하면 열립니다.'),
(110, 'Lucky Antenna', '행운 안테나'),
(111, 'Collected parts sometimes give bonus points.', '부품을 모을 때 가끔 보너스 점수를 받습니다.'),
(112, 'Bonus points', '보너스 점수'),
(113, '+{0} (next level +{1})', '+{0}점 (다음 레벨 +{1}점)'),
(114, 'Unlocks after clearing stage 20.', '스테이지 20을 클리어하면 열립니다.'),
(115, 'Bumper', '범퍼'),
(116, 'A chance to shrug off a crash.', '일정 확률로 충돌을 버텨 냅니다.'),
(117, 'Guard chance', '방어 확률'),
(118, '{0}% (next level +{1}%)', '{0}% (다음 레벨 +{1}%)'),
(119, 'Unlocks after clearing stage 25.', '스테이지 25를 클리어하면 열립니다.'),
(120, 'Spoiler', '스포일러'),
(121, 'Lose less time when you bump into cars.', '차와 부딪혀도 시간을 덜 잃습니다.'),
(122, 'Time lost per crash', '충돌 시 잃는 시간'),
(123, '{0}s (next level -{1}s)', '{0}초 (다음 레벨 -{1}초)'),
(124, 'Unlocks after clearing stage 15.', '스테이지 15를 클리어하면 열립니다.'),
(125, 'Magnet', '자석'),
(126, 'Pulls nearby parts toward your car.', '가까운 부품을 차로 끌어당깁니다.'),
(127, 'Pull range', '끌어당기는 거리'),
(128, '{0}m (next level +{1}m)', '{0}m (다음 레벨 +{1}m)'),
(129, 'Unlocks after clearing stage 10.', '스테이지 10을 클리어하면 열립니다.'),
(130, 'UPGRADE', '업그레이드'),
(131, 'LOCKED', '잠김'),
(132, 'COMING SOON', '준비 중'),
(400, 'Language', '언어 설정'),
(700, 'x2 Keys', '키 2배'),
(701, 'Watch an ad to keep going!', '광고를 보고 이어서 달리세요!'),
(702, 'Retry', '다시 하기'),
(703, 'OK', '확인'),
(704, 'YES', '예'),
(705, 'NO', '아니오'),
(706, 'Close', '닫기'),
(707, 'Cancel', '취소'),
(708, 'Change', '변경'),
(709, 'If you leave now, the race counts as a loss.', '지금 나가면 패배로 처리됩니다.'),
(710, 'Resume', '계속하기'),
(711, 'Quit', '나가기'),
(712, 'Do you want to quit the game?', '게임을 종료하시겠습니까?'),
(713, 'Next Stage', '다음 스테이지'),
(714, 'Stage Select', '스테이지 선택'),
(715, 'Not enough keys.', '키가 부족합니다.'),
(716, 'Clear stage {0} to unlock.', '{0} 스테이지를 클리어하면 열립니다.'),
(717, 'MISSION', '미션'),
(718, 'Goal Score', '목표 점수'),
(719, 'Oil', '기름'),
(720, 'Time', '시간'),
(721, 'Collect parts and reach the goal score!', '부품을 모아 목표 점수를 달성하세요!'),
(722, 'Stage Clear!', '스테이지 클리어!'),
(723, 'Please check your network connection.', '네트워크 연결을 확인해 주세요.'),
(724, 'Ads need a network connection.', '광고를 보려면 네트워크 연결이 필요합니다.'),
(725, 'Reach the finish line before your rival!', '상대보다 먼저 결승선에 도착하세요!'),
(726, 'Lost connection to the opponent.', '상대와의 연결이 끊어졌습니다.'),
(727, 'YOU WIN!', '승리!'),
(728, 'YOU LOSE', '패배'),
(729, 'Searching for an opponent...', '상대를 찾는 중...'),
(730, 'Opponent found!', '상대를 찾았습니다!'),
(731, 'Connecting...', '연결 중...'),
(732, 'Ranking', '랭킹'),
(733, 'Enjoying the game? Write a review and get 100 keys!', '게임이 즐거우신가요? 리뷰를 남겨 주시면 키 100개를 드려요!'),
(734, 'Rate Us', '리뷰 남기기'),
(735, 'Clear stages to unlock new skills!', '스테이지를 클리어하면 새로운 스킬이 열립니다!'),
(736, 'Chaser', '체이서'),
(737, 'Toy Car', '장난감 차'),
(738, 'Coming Soon', '준비 중'),
(739, 'Buy the Toy Car for 50,000 keys?', '키 50,000개로 장난감 차를 구매하시겠습니까?');

-- Loading tips: 600-629 stage, 630-659 infinity, 660-699 VS; each range cycles through its own tips.
CREATE TEMP TABLE Tip (grp INTEGER, seq INTEGER, eng TEXT, kor TEXT);
INSERT INTO Tip VALUES
(600, 0, 'Press left or right to change lanes and grab parts.', '왼쪽, 오른쪽 버튼으로 차선을 바꿔 부품을 모으세요.'),
(600, 1, 'Collect parts in a row to build up a combo.', '부품을 연속으로 먹으면 콤보가 쌓입니다.'),
(600, 2, 'The higher your combo, the more each part is worth.', '콤보가 높을수록 부품 하나의 점수가 커집니다.'),
(600, 3, 'Ten parts in a row start FEVER time!', '부품을 10개 연속으로 먹으면 피버 타임이 시작됩니다!'),
(600, 4, 'During FEVER, cars and obstacles are swept away.', '피버 중에는 차와 장애물이 모두 사라집니다.'),
(600, 5, 'Steering burns oil. Pick up oil cans to refill.', '방향을 바꾸면 기름이 줄어듭니다. 기름통을 주워 채우세요.'),
(600, 6, 'Clocks appear when time runs low. Grab them!', '시간이 얼마 남지 않으면 시계가 나타납니다. 놓치지 마세요!'),
(600, 7, 'Bumping into slow cars costs you time.', '느린 차에 부딪히면 시간이 줄어듭니다.'),
(600, 8, 'Police cars make you skid. Tap quickly to recover!', '경찰차에 부딪히면 미끄러집니다. 빠르게 눌러 벗어나세요!'),
(600, 9, 'Watch out for bomb cars: one hit ends the run.', '폭탄 차를 조심하세요. 부딪히면 바로 끝납니다.'),
(600, 10, 'Spend the keys you earn on skill upgrades in the garage.', '스테이지를 클리어하고 받은 키로 차고에서 스킬을 강화하세요.'),
(600, 11, 'The first clear of a stage gives double keys.', '스테이지를 처음 클리어하면 키를 2배로 받습니다.'),
(600, 12, 'Grab the keys on the road for extra rewards.', '도로 위의 키를 먹으면 추가 보상을 받습니다.'),
(600, 13, 'Swipe up to use the booster.', '위로 밀어 부스터를 사용하세요.'),
(600, 14, 'Swipe down to brake and get out of tight spots.', '아래로 밀어 브레이크를 걸고 위기를 피하세요.'),
(600, 15, 'Speed bumps slow you down. Steer around them.', '과속 방지턱을 넘으면 느려집니다. 피해서 달리세요.'),
(600, 16, 'Oil slicks on the road make you slide.', '도로 위 기름에 닿으면 미끄러집니다.'),
(600, 17, 'Don''t drive off the road!', '도로 밖으로 나가지 마세요!'),
(600, 18, 'The ambulance is in a hurry. Make way!', '구급차가 급합니다. 길을 비켜 주세요!'),
(600, 19, 'Stuck on a stage? Upgrade your skills and try again.', '막힌 스테이지가 있나요? 스킬을 강화하고 다시 도전하세요.'),
(630, 0, 'How far can you go? Keep driving as long as you can!', '얼마나 멀리 갈 수 있을까요? 최대한 오래 달려 보세요!'),
(630, 1, 'Infinity mode has no time limit.', '무한 모드에는 시간 제한이 없습니다.'),
(630, 2, 'The road gets busier the further you drive.', '멀리 갈수록 도로가 복잡해집니다.'),
(630, 3, 'Your best distance goes up on the leaderboard.', '최고 기록은 랭킹에 올라갑니다.'),
(630, 4, 'Every key you pick up is yours to keep.', '달리며 주운 키는 모두 가질 수 있습니다.'),
(630, 5, 'Every run adds to your total distance.', '달린 거리는 모두 누적 기록에 더해집니다.'),
(630, 6, 'Upgrade the bumper to survive more crashes.', '범퍼를 강화하면 충돌을 더 잘 버틸 수 있습니다.'),
(630, 7, 'The booster makes you untouchable for a moment.', '부스터를 쓰면 잠시 무적이 됩니다.'),
(630, 8, 'Brake before squeezing between cars.', '차 사이를 지나가기 전에 브레이크를 쓰세요.'),
(630, 9, 'One crash with a bomb car ends the run.', '폭탄 차와 부딪히면 바로 끝납니다.'),
(630, 10, 'New distance records earn achievements.', '새 기록을 세우면 업적을 달성할 수 있습니다.'),
(630, 11, 'Stay in the middle to keep both sides open.', '가운데에 있으면 어느 쪽으로든 피할 수 있습니다.'),
(660, 0, 'Beat your rival to the finish line!', '상대보다 먼저 결승선을 통과하세요!'),
(660, 1, 'In VS mode every racer gets the same skills.', '대전 모드에서는 모두 같은 스킬을 사용합니다.'),
(660, 2, 'Crashes slow you down and let your rival pass.', '충돌하면 느려져서 상대에게 추월당합니다.'),
(660, 3, 'Watch the bars at the top to see who is ahead.', '위쪽 막대를 보면 누가 앞서는지 알 수 있습니다.'),
(660, 4, 'Win in a row to build your winning streak.', '연속으로 이기면 연승 기록이 쌓입니다.'),
(660, 5, 'Leaving a race counts as a loss.', '경기 중에 나가면 패배로 처리됩니다.'),
(660, 6, 'Use the booster at the right moment to overtake.', '알맞은 순간에 부스터로 추월하세요.'),
(660, 7, 'Both racers drive the same road.', '두 선수는 같은 도로를 달립니다.'),
(660, 8, 'No opponent online? Race against the AI driver!', '접속한 상대가 없으면 AI와 대결합니다!'),
(660, 9, 'A stable network keeps the race smooth.', '안정적인 네트워크에서 경기가 원활합니다.');
INSERT INTO GameText ("index", eng, kor)
WITH RECURSIVE s(id) AS (SELECT 600 UNION ALL SELECT id + 1 FROM s WHERE id < 699),
r(id, grp, size) AS (SELECT id, CASE WHEN id < 630 THEN 600 WHEN id < 660 THEN 630 ELSE 660 END,
    CASE WHEN id < 630 THEN 20 WHEN id < 660 THEN 12 ELSE 10 END FROM s)
SELECT r.id, Tip.eng, Tip.kor FROM r JOIN Tip ON Tip.grp = r.grp AND Tip.seq = (r.id - r.grp) % r.size
ORDER BY r.id;
DROP TABLE Tip;

UPDATE GameText SET chi = eng, zho = eng, ita = eng, spa = eng, por = eng, rus = eng, ind = eng, jpn = eng, frm = eng, gmh = eng;
