{"data":{"list":[{"title":"Tile A","type":"1","layout_type":"3-3","pic_url":"","url":{"contents":"1/detail/1.js","nav":""}},
{"title":"Tile B","type":"1","layout_type":"3-3","pic_url":"","url":{"contents":"1/detail/2.js","nav":""}}]}}
