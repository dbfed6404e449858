// Site script of the ShareComponent library: the functions its components call by name
// (through IJSRuntime and in onclick/onkeyup/onmouseenter attributes). jQuery and Bootstrap are loaded before it.

// The search (SearchModal)
var delayTimer;

function getBaseUrl() {
    const url = $('#base-url').text().trim() || '/';
    return url.endsWith('/') ? url : url + '/';
}
function getLoading() {
    return $('#hidden-loading').html();
}
// The slug rule of NameUltilities.FixName: white space to '-', only letters, digits and '-' kept, no "--".
function fixCardName(text) {
    return (text || '').trim().toLowerCase().replace(/\s+/g, '-').replace(/[^\p{L}\p{M}\p{N}-]/gu, '').replace(/-+/g, '-');
}
function searchCard(text) {
    clearTimeout(delayTimer);

    delayTimer = setTimeout(function () {

        $('#search-card-result-area').html(getLoading());
        $('#search-card-result-area').addClass("dark-blue-background");

        const cardName = fixCardName(text);

        $.ajax({
            type: 'GET',
            url: getBaseUrl() + 'api/Card/GetSearchCardComponent/' + cardName,
            success: function (data) {
                $('#search-card-result-area').html(data);

                if (!data) {
                    $('#search-card-result-area').removeClass("dark-blue-background");
                }
            }
        });

    }, 1300);
}
function searchRushCard(text) {
    clearTimeout(delayTimer);
    delayTimer = setTimeout(function () {

        $('#search-rush-card-result-area').html(getLoading());
        $('#search-rush-card-result-area').addClass("dark-blue-background");

        const cardName = fixCardName(text);

        $.ajax({
            type: 'GET',
            url: getBaseUrl() + 'api/Card/GetSearchRushCardComponent/' + cardName,
            success: function (data) {
                $('#search-rush-card-result-area').html(data);

                if (!data) {
                    $('#search-rush-card-result-area').removeClass("dark-blue-background");
                }
            }
        });

    }, 1300);
}
function searchGuides(text) {
    clearTimeout(delayTimer);
    delayTimer = setTimeout(function () {

        $('#search-guides-result-area').html(getLoading());

        const guideName = fixCardName(text);

        $.ajax({
            type: 'GET',
            url: getBaseUrl() + 'api/Guide/GetSearchGuideComponent/' + guideName,
            success: function (data) {
                $('#search-guides-result-area').html(data);
            }
        });

    }, 1300);
}
function searchSkills(text) {
    clearTimeout(delayTimer);

    delayTimer = setTimeout(function () {

        $('#search-skills-result-area').html(getLoading());

        const skillName = fixCardName(text);

        $.ajax({
            type: 'GET',
            url: getBaseUrl() + 'api/Character/GetSearchSkillComponent/' + skillName,
            success: function (data) {
                $('#search-skills-result-area').html(data);
            }
        });

    }, 1300);
}
function searchCharacters(text) {
    clearTimeout(delayTimer);

    delayTimer = setTimeout(function () {

        $('#search-characters-result-area').html(getLoading());

        const characterName = fixCardName(text);

        $.ajax({
            type: 'GET',
            url: getBaseUrl() + 'api/Character/GetSearchCharacterComponent/' + characterName,
            success: function (data) {
                $('#search-characters-result-area').html(data);
            }
        });

    }, 1300);
}
function searchBoxes(text) {
    clearTimeout(delayTimer);

    delayTimer = setTimeout(function () {

        $('#search-boxes-result-area').html(getLoading());

        const boxName = fixCardName(text);

        $.ajax({
            type: 'GET',
            url: getBaseUrl() + 'api/Box/GetSearchBoxComponent/' + boxName,
            success: function (data) {
                $('#search-boxes-result-area').html(data);
            }
        });

    }, 1300);
}


// Quick views: div.modal-quick-view.modal.d-none shown with d-block
function showQuickView(id, onTop) {
    const e = document.getElementById(id);

    if (e) {
        e.classList.remove('d-none');
        e.classList.add('d-block');
        e.classList.toggle('modal-quick-view-top', onTop === true);
    }
}
function hideQuickView(id) {
    document.querySelectorAll('[id="' + id + '"]').forEach(function (e) {
        e.classList.remove('d-block', 'modal-quick-view-top');
        e.classList.add('d-none');
    });
}
function openCardQuickView(id) { showQuickView('quick-view-card-' + id); }
function openCardQuickViewTop(id) { showQuickView('quick-view-card-' + id, true); }
function closeCardQuickView(id) { hideQuickView('quick-view-card-' + id); }
function openDeckQuickView(id) { showQuickView('quick-view-deck-' + id); }
function closeDeckQuickView(id) { hideQuickView('quick-view-deck-' + id); }
function openURQuickView(id) { showQuickView('quick-view-ur-' + id); }
function closeURQuickView(id) { hideQuickView('quick-view-ur-' + id); }
function openLeaderboardQuickView(id) { showQuickView('quick-view-leaderboard-' + id); }
function closeLeaderboardQuickView(id) { hideQuickView('quick-view-leaderboard-' + id); }
function openQuickViewSearch() { showQuickView('quick-view-search'); }
function closeQuickViewSearch() { hideQuickView('quick-view-search'); }
function openQuickViewMenu() { showQuickView('quick-view-menu'); }
function closeQuickViewMenu() { hideQuickView('quick-view-menu'); }

// A click outside the dialog closes the quick view
$(document).on('click', '.modal-quick-view', function (e) {
    if (!$(e.target).closest('.modal-content').length) {
        hideQuickView(this.id);
    }
});

// The formats dropdown of the menu (MenuModal)
$(document).on('click', '#menu-toggle-button', function () {
    $('#menu-toggle-button, #menu-toggle-dropdown').toggleClass('show');
});

// The blog sidebar on small screens (CategoryRightNav)
function openBlogHandheld() {
    $('#blog-sidebar').addClass('show');
}
function closeBlogHandheld() {
    $('#blog-sidebar').removeClass('show');
}

// Leftovers of a Bootstrap modal
function removeBackDrop() {
    $('.modal-backdrop').remove();
    $('body').removeClass('modal-open').css({ overflow: '', 'padding-right': '' });
}

// Hover preview of a card: #card-view-{key} shows #card-view-tool-tip-{key}
function onCardViewEvent(element) {
    $('#' + element.id.replace('card-view-', 'card-view-tool-tip-')).addClass('show');
}
function hideWhenMouseOut(element) {
    const to = window.event && window.event.relatedTarget;

    if (to && element.contains(to)) {
        return;
    }
    $('#' + element.id.replace('card-view-', 'card-view-tool-tip-')).removeClass('show');
}

// Deck previews: #deck-view-content-link-{id} shows #deck-view-content-{id}
function onDeckViewEvent(element) {
    const content = document.getElementById(element.id.replace('deck-view-content-link-', 'deck-view-content-'));
    const frame = element.closest('.deck-view-frame') || document;

    if (content) {
        frame.querySelectorAll('.deck-view-content').forEach(function (e) { e.style.visibility = 'hidden'; });
        content.style.visibility = 'visible';
    }
}
function showFirstDeckView() {
    document.querySelectorAll('.deck-view-frame').forEach(function (frame) {
        const contents = Array.from(frame.querySelectorAll('.deck-view-content'));

        if (contents.length && !contents.some(function (e) { return e.style.visibility === 'visible'; })) {
            contents[0].style.visibility = 'visible';
        }
    });
}

// Page helpers
function GetScreenWidth() {
    return window.innerWidth;
}
async function DownloadFile(fileName, streamRef, contentType) {
    const buffer = await streamRef.arrayBuffer();
    const url = URL.createObjectURL(new Blob([buffer], { type: contentType }));
    const link = document.createElement('a');

    link.href = url;
    link.download = fileName || '';
    link.click();
    link.remove();
    URL.revokeObjectURL(url);
}
function refeshCurrentPage() {
    location.reload();
}
function goBack() {
    history.back();
}
// The host page's start-up loader
function removePreloader() {
    $('.page-loading').remove();
}
// The sticky navbar of the header (Header: .navbar-sticky) gets .navbar-stuck once the page is scrolled
var scrollNavActive = false;

function activateScrollNav() {
    if (scrollNavActive) {
        return;
    }
    scrollNavActive = true;
    window.addEventListener('scroll', function () {
        $('.navbar-sticky').toggleClass('navbar-stuck', window.scrollY > 500);
    });
}
// A card name suggestion: the API takes no name, so it is sent as a report on the card's translation
function openCardNameSugguestion(cardId, isRush) {
    $.post(getBaseUrl() + 'api/General/' + (isRush ? 'SendRushCardReport/' : 'SendCardReport/') + cardId)
        .done(function () { showNotice('Đã gửi góp ý tên lá bài!'); })
        .fail(SomethingWentWrong);
}

// Messages: a small notice that goes away after a few seconds
function showNotice(text, isError) {
    const notice = $('<div class="site-notice"></div>').text(text).toggleClass('site-notice-error', isError === true);

    $('body').append(notice);
    setTimeout(function () { notice.remove(); }, 3000);
}
function AddToCartSuccess() { showNotice('Đã thêm vào giỏ hàng!'); }
function AddingSuccess() { showNotice('Thêm thành công!'); }
function SomethingWentWrong() { showNotice('Đã có lỗi xảy ra, vui lòng thử lại!', true); }
function UserDeckMissing() { showNotice('Deck chưa đủ số lá bài cần thiết!', true); }
function UserDeleteDeck() { showNotice('Đã xóa Deck!'); }
function UserSaveDeck() { showNotice('Đã lưu Deck!'); }

// QR code (QrCode) with the qrcodejs library
function createQrCode(content, size) {
    const area = document.getElementById('qrcode-area');

    if (!area || typeof QRCode === 'undefined') {
        return;
    }
    area.innerHTML = '';
    if (content) {
        new QRCode(area, { text: content, width: size, height: size });
    }
}

// Combo board (Combo): zones named by the slots' data-order, plus "graveyard" and "banish"; the hand; the deck and
// the extra deck (the deck's distinct cards from the API). The board and its log are what initBoard reads and
// board.exportState writes: {"zones":{zone:[cardId...]},"hand":[cardId...],"log":[{"cardId":..,"from":..,"to":..}]}
var board = {
    root: null,
    cards: {},
    deck: [],
    extra: [],
    zones: {},
    hand: [],
    log: [],
    selected: null,
    recording: true,
    replay: null,
    exportState: function () {
        finishReplay();
        return JSON.stringify({ zones: board.zones, hand: board.hand, log: board.log });
    }
};
const boardPiles = { 'deck-slot': 'deck', 'extra-deck-slot': 'extra', 'graveyard-slot': 'graveyard', 'banish-slot': 'banish' };
const boardMenus = { deck: 'deckmenu', extra: 'extradeckmenu', graveyard: 'graveyardmenu', banish: 'banishmenu' };

function initBoard(deckId, comboJson, tries) {
    const root = document.querySelector('.play-board-container');

    if (!root) {
        // the board may render just after this call
        if ((tries || 0) < 20) {
            setTimeout(function () { initBoard(deckId, comboJson, (tries || 0) + 1); }, 250);
        }
        return;
    }
    const saved = (comboJson ? JSON.parse(comboJson) : null) || {};

    finishReplay();
    Object.assign(board, {
        root: root, cards: {}, deck: [], extra: [], zones: saved.zones || {}, hand: saved.hand || [],
        log: saved.log || [], selected: null, recording: true, replay: null
    });
    if (!root.boardReady) {
        root.boardReady = true;
        root.addEventListener('click', onBoardClick);
    }
    renderBoard();
    if (deckId) {
        fetch(getBaseUrl() + 'api/Card/GetListCardByDeckId/' + deckId)
            .then(function (response) { return response.json(); })
            .then(function (cards) {
                (cards || []).forEach(function (card) {
                    board.cards[card.cardId] = card;
                    (/fusion|synchro|xyz|link/i.test(card.type || '') ? board.extra : board.deck).push(card.cardId);
                });
                renderBoard();
            });
    } else {
        // a saved combo shown without its deck: the cards it names
        new Set([].concat(...Object.values(board.zones), board.hand, board.log.map(function (move) { return move.cardId; })))
            .forEach(function (cardId) {
                fetch(getBaseUrl() + 'api/Card/GetSingleCardByCardId/' + cardId)
                    .then(function (response) { return response.json(); })
                    .then(function (card) {
                        if (card) {
                            board.cards[card.cardId] = card;
                            renderBoard();
                        }
                    });
            });
    }
}

function boardPile(name) {
    if (name === 'hand') {
        return board.hand;
    }
    if (name === 'deck' || name === 'extra') {
        return null;
    }
    return board.zones[name] || (board.zones[name] = []);
}
function moveBoardCard(cardId, from, to) {
    const source = boardPile(from);
    const target = boardPile(to);

    if (source && source.lastIndexOf(cardId) >= 0) {
        source.splice(source.lastIndexOf(cardId), 1);
    }
    if (target) {
        target.push(cardId);
    }
    Object.keys(board.zones).forEach(function (zone) {
        if (!board.zones[zone].length) {
            delete board.zones[zone];
        }
    });
}

function boardZoneLabel(name) {
    const names = { hand: 'Hand', deck: 'Deck', extra: 'Extra Deck', graveyard: 'Graveyard', banish: 'Banished', fz1: 'Field Zone' };
    const slot = /^(exss|ss|st)(\d)$/.exec(name);

    if (names[name]) {
        return names[name];
    }
    return slot ? { exss: 'Extra Monster Zone ', ss: 'Monster Zone ', st: 'Spell/Trap Zone ' }[slot[1]] + slot[2] : name;
}
function boardCardName(cardId) {
    return board.cards[cardId] ? board.cards[cardId].name : '#' + cardId;
}
function boardCardImage(cardId, from, className) {
    const img = document.createElement('img');
    const card = board.cards[cardId];

    img.className = className || 'board-card';
    img.src = card && card.image ? card.image : 'https://cdn.example/storage/Assets/CardBack.webp';
    img.alt = img.title = boardCardName(cardId);
    img.dataset.cardId = cardId;
    img.dataset.from = from;
    if (board.selected && board.selected.cardId === cardId && board.selected.from === from) {
        img.classList.add('selected');
    }
    return img;
}

function renderBoard() {
    const root = board.root;
    const step = board.replay ? board.replay.step - 1 : -1;
    const hand = root.querySelector('#hand-board');
    const log = root.querySelector('#log-message');

    root.querySelectorAll('.card-slot').forEach(function (slot) {
        const name = slot.dataset.order || boardPiles[slot.id];
        const cards = name === 'deck' ? board.deck : name === 'extra' ? board.extra : board.zones[name] || [];
        const count = slot.querySelector('.collection-count div');

        slot.querySelectorAll('img').forEach(function (img) { img.remove(); });
        if (count) {
            count.textContent = cards.length;
        }
        if (cards.length && name !== 'deck' && name !== 'extra') {
            slot.appendChild(boardCardImage(cards[cards.length - 1], name, slot.dataset.order ? 'board-card' : 'pile-top'));
        }
    });
    hand.innerHTML = '';
    board.hand.forEach(function (cardId) { hand.appendChild(boardCardImage(cardId, 'hand')); });
    log.innerHTML = '';
    board.log.forEach(function (move, i) {
        const line = document.createElement('div');

        line.className = i === step ? 'log-line active' : 'log-line';
        line.textContent = (i + 1) + '. ' + boardCardName(move.cardId) + ': ' + boardZoneLabel(move.from) + ' → ' + boardZoneLabel(move.to);
        log.appendChild(line);
    });
    const selected = board.selected && board.cards[board.selected.cardId];

    root.querySelector('.lcard-image').replaceChildren(...(selected ? [boardCardImage(selected.cardId, '', 'lcard')] : []));
    root.querySelector('#lcard-descriptons').textContent = selected ? selected.name + '\n\n' + (selected.description || '') : '';
}

function openBoardMenu(name) {
    const menu = board.root.querySelector('#' + boardMenus[name]);
    const list = menu.querySelector('.collection-container');
    const cards = name === 'deck' ? board.deck : name === 'extra' ? board.extra : board.zones[name] || [];

    list.innerHTML = '<h6>' + menu.title + '</h6>';
    cards.forEach(function (cardId) { list.appendChild(boardCardImage(cardId, name)); });
    menu.classList.add('show');
}
function closeBoardMenus() {
    board.root.querySelectorAll('.collection-menu').forEach(function (menu) { menu.classList.remove('show'); });
}
function showBoardButtons(shown) {
    ['.replay-button', '.pause-button', '.resume-button', '.start-record-button', '.stop-record-button'].forEach(function (selector) {
        const button = board.root.querySelector(selector);

        if (button && selector in shown) {
            button.classList.toggle('hidden', !shown[selector]);
        }
    });
}

function onBoardClick(e) {
    const target = e.target;
    const card = target.closest('.board-card');
    const slot = target.closest('.card-slot');
    const place = target.closest('#hand') ? 'hand' : slot ? slot.dataset.order || boardPiles[slot.id] : null;

    if (target.closest('.replay-button')) {
        return startReplay();
    }
    if (target.closest('.pause-button')) {
        clearTimeout(board.replay.timer);
        return showBoardButtons({ '.replay-button': true, '.pause-button': false, '.resume-button': true });
    }
    if (target.closest('.resume-button')) {
        return playReplay();
    }
    if (target.closest('.start-record-button')) {
        finishReplay();
        Object.assign(board, { log: [], recording: true });
        showBoardButtons({ '.start-record-button': false, '.stop-record-button': true });
        return renderBoard();
    }
    if (target.closest('.stop-record-button')) {
        board.recording = false;
        return showBoardButtons({ '.start-record-button': true, '.stop-record-button': false });
    }
    if (target.closest('#new')) {
        finishReplay();
        Object.assign(board, { zones: {}, hand: [], log: [], selected: null });
        return renderBoard();
    }
    if (board.replay) {
        return;
    }
    if (target.closest('.collection-menu')) {
        if (card) {
            board.selected = { cardId: Number(card.dataset.cardId), from: card.dataset.from };
        }
        closeBoardMenus();
    } else if (board.selected && place && place !== board.selected.from) {
        moveBoardCard(board.selected.cardId, board.selected.from, place);
        if (board.recording) {
            board.log.push({ cardId: board.selected.cardId, from: board.selected.from, to: place });
        }
        board.selected = null;
    } else if (card) {
        const same = board.selected && board.selected.cardId === Number(card.dataset.cardId) && board.selected.from === card.dataset.from;

        board.selected = same ? null : { cardId: Number(card.dataset.cardId), from: card.dataset.from };
    } else if (place in boardMenus) {
        board.selected = null;
        closeBoardMenus();
        openBoardMenu(place);
    } else {
        board.selected = null;
        closeBoardMenus();
    }
    renderBoard();
}

// Replay: undo the log from the board to its start, then redo it one move a second
function startReplay() {
    if (!board.log.length) {
        return;
    }
    finishReplay();
    for (let i = board.log.length - 1; i >= 0; i--) {
        moveBoardCard(board.log[i].cardId, board.log[i].to, board.log[i].from);
    }
    board.selected = null;
    board.replay = { step: 0, timer: null };
    closeBoardMenus();
    renderBoard();
    playReplay();
}
function playReplay() {
    showBoardButtons({ '.replay-button': false, '.pause-button': true, '.resume-button': false });
    board.replay.timer = setTimeout(function () {
        const move = board.log[board.replay.step];

        moveBoardCard(move.cardId, move.from, move.to);
        board.replay.step++;
        renderBoard();
        if (board.replay.step < board.log.length) {
            playReplay();
        } else {
            finishReplay();
        }
    }, 1000);
}
function finishReplay() {
    if (!board.replay) {
        return;
    }
    clearTimeout(board.replay.timer);
    board.log.slice(board.replay.step).forEach(function (move) { moveBoardCard(move.cardId, move.from, move.to); });
    board.replay = null;
    showBoardButtons({ '.replay-button': true, '.pause-button': false, '.resume-button': false });
    renderBoard();
}
