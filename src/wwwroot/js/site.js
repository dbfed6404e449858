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


$(document).on("click", "#quick-view-search", function (e) {
    if ($(e.target).closest(".modal-content").length) {
        console.log("Clicked inside");
    } else {
        $("#quick-view-search").removeClass('d-block');
        $("#quick-view-search").addClass('d-none');
    }
});
